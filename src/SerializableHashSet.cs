/*
 * A generic set that Unity can serialize. Items live in a HashSet at runtime and are copied into a
 * serialized List only around serialization. OnBeforeSerialize rewrites the list from the set, and
 * OnAfterDeserialize rebuilds the set from the list, so duplicate list entries collapse into one
 * item. Between those callbacks the list can lag behind the set.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SerializableHashSet<T> : ICollection<T>, ISerializationCallbackReceiver
{
	[SerializeField]
	protected List<T> values = new List<T>();

	protected HashSet<T> _hashSet = new HashSet<T>();

	public int Count
	{
		get { return _hashSet.Count; }
	}

	public bool IsReadOnly
	{
		get { return false; }
	}

	#region ISerializationCallbackReceiver

	public void OnBeforeSerialize()
	{
		values.Clear();
		foreach (T val in _hashSet)
		{
			values.Add(val);
		}
	}

	public void OnAfterDeserialize()
	{
		Clear();

		foreach (T val in values)
		{
			Add(val);
		}
	}

	#endregion

	#region ICollection

	public void Add(T item)
	{
		_hashSet.Add(item);
	}

	public void Clear()
	{
		_hashSet.Clear();
	}

	public bool Contains(T item)
	{
		return _hashSet.Contains(item);
	}

	public void CopyTo(T[] array, int arrayIndex)
	{
		_hashSet.CopyTo(array, arrayIndex);
	}

	public bool Remove(T item)
	{
		return _hashSet.Remove(item);
	}

	public IEnumerator<T> GetEnumerator()
	{
		return _hashSet.GetEnumerator();
	}

	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		return _hashSet.GetEnumerator();
	}

	#endregion
}
