/*
 * An abstract KeyedCollection that Unity can serialize by mirroring its items and their keys into
 * two parallel hidden lists. OnBeforeSerialize fills both lists in enumeration order.
 * OnAfterDeserialize re-adds each item and, where a key sits at the same index, reassigns it with
 * ChangeItemKey, so stored keys replace keys derived by GetKeyForItem. TryGetValue returns default
 * and false for absent keys.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

[System.Serializable]
public abstract class SerializableKeyedCollection<TKey, TItem> : KeyedCollection<TKey, TItem>, ISerializationCallbackReceiver
{
	[SerializeField, HideInInspector] protected List<TItem> values = new List<TItem>();
	[SerializeField, HideInInspector] protected List<TKey> keys = new List<TKey>();

	public void OnAfterDeserialize()
	{
		Clear();

		for (int i = 0; i < values.Count; ++i)
		{
			Add(values[i]);
			if (i < keys.Count)
			{
				this.ChangeItemKey(values[i], keys[i]);
			}
		}
	}

	public void OnBeforeSerialize()
	{
		values.Clear();
		keys.Clear();
		foreach (var item in this)
		{
			var key = GetKeyForItem(item);
			values.Add(item);
			keys.Add(key);
		}
	}

	public bool TryGetValue(TKey key, out TItem value)
	{
		if (Contains(key))
		{
			value = this[key];
			return true;
		}

		value = default;
		return false;
	}
}
