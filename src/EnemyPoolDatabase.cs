/*
 * Serialized string-to-integer table with a list of folder strings; the indexer reads and writes
 * table directly, and TryGetValue returns false for a missing key.
 */
using System;
using UnityEngine;

public class EnemyPoolDatabase : AddressableSingletonScriptableObject<EnemyPoolDatabase>
{
    [Serializable]
    public class EnemyDict : UnitySerializedDictionary<string, int> { }
    public EnemyDict table = new EnemyDict();
    private EnemyDict prevTable = new EnemyDict();

    public string[] folders;

    public int this[string key]
    {
        get => table[key];
        set => table[key] = value;
    }
    public bool TryGetValue(string key, out int value) => table.TryGetValue(key, out value);
}
