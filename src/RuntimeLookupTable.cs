/*
 * Keeps a string-keyed registry of live GameObjects in a singleton asset so scene objects can be
 * found by key at run time. Registering an existing key replaces the older object. Removal can
 * require that the stored object is still the caller's. Lookups treat destroyed objects as missing
 * through Unity's overloaded null check. RuntimeLookupTable supplies the shared key constants.
 */
using UnityEngine;

public abstract class LookupTableBase<T> : AddressableSingletonScriptableObject<T>, IRuntimeTable
    where T : ScriptableObject
{
    [System.Serializable]
    public class GameObjDictionary : UnitySerializedDictionary<string, GameObject> { }

    [SerializeField]
    protected GameObjDictionary dictionary = new GameObjDictionary();

    /// Occurs on ScriptableObject Reload/InstanceRecreate
    protected void Awake()
    {
        // Clearing here discards any references left serialized in the asset.
        dictionary.Clear();
    }

    public void Add(string key, GameObject val)
    {
        if (dictionary.ContainsKey(key))
        {
            dictionary[key] = val;
            return;
        }

        dictionary.Add(key, val);
    }

    public void CheckAndRemove(string key, GameObject val)
    {
        // Removes only when the stored object is val, so an object disabled after a newer one took
        // its key leaves the newer entry alone.
        if (dictionary.TryGetValue(key, out var obj) && obj == val)
        {
            dictionary.Remove(key);
        }
    }

    public void Remove(string key)
    {
        if (dictionary.ContainsKey(key))
            dictionary.Remove(key);
    }

    public GameObject Get(string key)
    {
        if (!dictionary.TryGetValue(key, out var obj))
            return null;

        // Unity's == reports destroyed objects as null, so a stale entry yields a plain null
        // instead of a dead reference.
        if (obj == null)
            return null;

        return obj;
    }

    public bool TryGet(string key, out GameObject obj)
    {
        if (dictionary.TryGetValue(key, out obj))
        {
            if (obj == null)
            {
                // A destroyed object is reported as a failed lookup with a plain null out value.
                obj = null;
                return false;
            }
            else
            {
                return true;
            }
        }

        return false;
    }
}

// Mainly for singletons because they are token to the next active instance
public class RuntimeLookupTable : LookupTableBase<RuntimeLookupTable>
{
    public static class Constants
    {
        public static string player = "Player_Character";
        public static string player2 = "Player2_Character";

        public static string playerShip = "Player_Ship";
        public static string spirit = "Player_Spirit";

        public static string mamaMilka = "MamaMilka";

        public static string infinityTowerRespawnFsm = "Special_InfinityTower_RespawnFSM";
    }
}
