/*
 * Maps keys to lists drawn from a pool shared by every instance with the same type arguments, so
 * lists are reused rather than reallocated. GetList and AddToList create a key's list on first
 * use, popping the pool or allocating one with capacity 16. ClearAll and ReturnListToPool(key)
 * clear lists and push them back onto the pool.
 */
using System.Collections.Generic;

public class PooledDictionaryOfLists<KeyType, ValueType>
{
    private Dictionary<KeyType, List<ValueType>> dict = new Dictionary<KeyType, List<ValueType>>();

    public bool IsEmpty()
    {
        return dict.Count == 0;
    }


    public List<ValueType> GetList(KeyType key)
    {
        if (!dict.TryGetValue(key, out List<ValueType> list))
        {
            list = GetUnusedList();
            dict[key] = list;
        }
        return list;
    }

    public IReadOnlyDictionary<KeyType, List<ValueType>> GetInternalDictionary()
    {
        return dict;
    }

    public void ClearAll()
    {
        foreach (var kvp in dict)
        {
            ReturnListToPool(kvp.Value);
        }
        dict.Clear();
    }


    /// <summary>
    /// Static per closed generic type, so all instances with the same KeyType and ValueType share
    /// this stack. A list returned here must no longer be used by its caller.
    /// </summary>
    private static Stack<List<ValueType>> unusedLists = new Stack<List<ValueType>>();

    public void AddToList(KeyType key, ValueType value)
    {
        var list = GetList(key);
        list.Add(value);
    }

    public bool ListExists(KeyType key)
    {
        if (dict.ContainsKey(key))
        {
            return true;
        }
        return false;
    }

    private List<ValueType> GetUnusedList()
    {
        if (unusedLists.Count > 0)
        {
            return unusedLists.Pop();
        }
        return new List<ValueType>(16);
    }

    private void ReturnListToPool(List<ValueType> list)
    {
        list.Clear();
        unusedLists.Push(list);
    }

    public void ReturnListToPool(KeyType key)
    {
        if (dict.TryGetValue(key, out List<ValueType> list))
        {
            dict.Remove(key);
            ReturnListToPool(list);
        }
    }
    /// <summary>
    /// Replaces the pool with a new stack of four empty lists, dropping any lists pooled before.
    /// </summary>
    public static void InitStaticFields()
    {
        unusedLists = new Stack<List<ValueType>>();
        // push some lists into unused pool list to reduce runtime garbage. valuetype knowledge is lost at runtime, so we just have to manually input them
        for (int i = 0; i < 4; i++)
        {
            unusedLists.Push(new List<ValueType>(16));
        }
    }


}
