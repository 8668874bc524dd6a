/*
 * Generic addressable singleton asset that stores data assets in a serialized table keyed by
 * string. GetEntry returns null instead of throwing when a key is missing. GetKeyName supplies the
 * key for an asset, by default its object name, and subclasses may override it.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace ProjectStar
{
    [System.Serializable]
    public abstract class DatabaseBase<DatabaseType, DataType> : AddressableSingletonScriptableObject<DatabaseType> where DatabaseType : ScriptableObject where DataType : ScriptableObject
    {
        [System.Serializable] public class ContentDict : UnitySerializedDictionary<string, DataType> { }
        public ContentDict contentTable = new ContentDict();

        public virtual int Count
        {
            get
            {
                return contentTable.Count;
            }
        }

        public virtual DataType GetEntry(string key)
        {
            DataType result;
            if (contentTable.TryGetValue(key, out result))
            {
                return result;
            }
            return default(DataType);
        }

        protected virtual string GetKeyName(Object targetAsset)
        {
            return targetAsset.name;
        }

        private void Awake() { }
    }
}
