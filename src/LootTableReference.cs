using System;
using UnityEngine;
using UnityEngine.AddressableAssets;

#if UNITY_EDITOR
using UnityEditor;
#endif

[Serializable]
public class NamedLootTable
{
    public string name;

    public LootTable lootTable;

    [HideInInspector]
    [SerializeField]
    private int _hash = int.MaxValue;

    public NamedLootTable(bool setHash)
    {
        if (setHash)
            _hash = UnityEngine.Random.Range(int.MinValue, int.MaxValue);
    }

    public override int GetHashCode()
    {
        //  if the hash is empty, it was manually made as a newly added element thru inspector
        if (_hash == int.MaxValue)
            _hash = UnityEngine.Random.Range(int.MinValue, int.MaxValue);
        return _hash;
    }

    public override bool Equals(object obj)
    {
        return obj is NamedLootTable other && _hash == other._hash;
    }
}

[Serializable]
public class NamedLootTableCollection : SerializableKeyedCollection<int, NamedLootTable>
{
    protected override int GetKeyForItem(NamedLootTable item)
    {
        return item.GetHashCode();
    }
}

[Serializable]
public class LootTableReference : AddressableSingletonScriptableObject<LootTableReference>
{
    public NamedLootTableCollection collection;

    public LootTable GetLootTable(LootTableHashEnum identifier)
    {
        return GetLootTable((int)identifier);
    }

    public LootTable GetLootTable(int lootTableHashCode)
    {
        if (collection.Contains(lootTableHashCode))
            return collection[lootTableHashCode].lootTable;
        else
            return null;
    }

    private void AddNewElement()
    {
        NamedLootTable newItem = new NamedLootTable(true);
        collection.Add(newItem);
    }
}
