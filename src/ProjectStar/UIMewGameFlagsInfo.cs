/*
 * Holds a MewGameFlags bitmask and broadcasts the whole mask through a relay after each change.
 * Set, remove and clear each dispatch once. Toggle dispatches twice: once inside the set or remove
 * it calls, and once itself. ResetAll, which the constructor also runs, zeroes the mask without
 * dispatching and removes every listener.
 */
using System;
using Sigtrap.Relays;

namespace ProjectStar
{
    [Serializable]
    public class UIMewGameFlagsInfo
    {
        MewGameFlags flag;

        public MewGameFlags GetFlag()
        {
            return flag;
        }

        public Relay<MewGameFlags> onUIMewGameFlagsUpdated = new();

        public UIMewGameFlagsInfo()
        {
            ResetAll();
        }

        public bool HasFlag(MewGameFlags value)
        {
            // Enum.HasFlag is true only when every bit of value is set, so passing None always
            // returns true.
            return flag.HasFlag(value);
        }

        public void SetFlag(MewGameFlags value)
        {
            flag |= value;
            onUIMewGameFlagsUpdated?.Dispatch(flag);
        }

        public void ToggleFlag(MewGameFlags value)
        {
            if (HasFlag(value))
                RemoveFlag(value);
            else
                SetFlag(value);

            onUIMewGameFlagsUpdated?.Dispatch(flag);
        }

        public void RemoveFlag(MewGameFlags value)
        {
            // Example: a mask of A|B with value B leaves A. Bits in value that are not in the mask
            // have no effect.
            flag &= ~value;
            onUIMewGameFlagsUpdated?.Dispatch(flag);
        }

        public void ClearAllFlags()
        {
            flag = MewGameFlags.None;
            onUIMewGameFlagsUpdated?.Dispatch(flag);
        }

        public void ResetAll()
        {
            flag = MewGameFlags.None;
            onUIMewGameFlagsUpdated.RemoveAll();
        }
    }
}
