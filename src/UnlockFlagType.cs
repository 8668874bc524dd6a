using System;

/// <summary>
/// Abilities an equipment item unlocks while equipped.
/// </summary>
[Flags]
public enum UnlockFlagType
{
    DASH_ATTACK = 1 << 0,
    SHIELD_BLOCK_REFLECT = 1 << 1,
}
