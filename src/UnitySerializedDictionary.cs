using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A Dictionary that Unity can serialize: the entries are copied into a key list and a value list
/// before saving, and the dictionary is rebuilt from them after loading.
/// </summary>
[System.Serializable]
public abstract class UnitySerializedDictionary<TKey, TValue> : Dictionary<TKey, TValue>, ISerializationCallbackReceiver
{
	[SerializeField, HideInInspector] private List<TKey> keyData = new List<TKey>();
	[SerializeField, HideInInspector] private List<TValue> valueData = new List<TValue>();

	/// <summary>
	/// Keys pair with values by index; a key given twice keeps the later value.
	/// </summary>
	public void OnAfterDeserialize()
	{
		Clear();
		for (int i = 0; i < keyData.Count && i < valueData.Count; ++i)
		{
			this[keyData[i]] = valueData[i];
		}
	}

	public void OnBeforeSerialize()
	{
		keyData.Clear();
		valueData.Clear();
		foreach (var pair in this)
		{
			keyData.Add(pair.Key);
			valueData.Add(pair.Value);
		}
	}
}
