/*
 * Asset holding an identifier to address table that GameObjectManager.Initialize merges into its
 * own lookup for spawning.
 */
using UnityEngine;

namespace ProjectStar
{
    [System.Serializable]
    public class StringStringDictionary : UnitySerializedDictionary<string, string> { }
    public class PrefabDatabase : ScriptableObject
    {
        public StringStringDictionary prefabNameAddressDictionary;
        public bool stopGenerateGONames = false;
    }
}
