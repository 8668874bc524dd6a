/*
 * Records which keys the current save has obtained: ordinary keys as a set, and IntKeyData keys as
 * a count per key. Adding a key dispatches its relay event and updates achievements, and lookups
 * by guid resolve through the KeyDatabase first. Both collections are written with the save
 * through surrogates registered in CQ3Serializer.
 */
using System;
using System.Collections.Generic;
using Gardaro;

[Serializable]
public class SaveGameKeyData {
	public static SaveGameKeyData currSaveFileInstance {
		get {
			// Null when no save slot is selected, so callers must check before use.
			return SaveGameManager.Instance.currSaveSlot?.savedKeyData;
		}
	}

	[Serializable]
	public class IntKeyDictionary : UnitySerializedDictionary<KeyData, int> { }

	// FIELDS
	HashSet<KeyData> obtainedKeys = new HashSet<KeyData>();

	IntKeyDictionary obtainedIntKeys = new IntKeyDictionary();

	// PUBLIC METHODS
	public void AddKey(KeyData data) {
		// Int keys count each addition: the first add stores 1 and each later add increments, so
		// three adds give a value of 3.
		if (data is IntKeyData) {
			// Add to int key dict
			if (obtainedIntKeys.ContainsKey(data)) {
				obtainedIntKeys[data]++;
			}
			else {
				obtainedIntKeys.Add(data, 1);
			}
        }
        // Normal key data
        else
        {
			// Already added
			if (obtainedKeys.Contains(data))
            {
                // A duplicate ordinary key returns before the event and achievement update, so
                // those fire once per key, while int keys reach them on every add.
                return;
            }

            obtainedKeys.Add(data);
        }

		Relays.keyEvents.GetKeyEvent(data).Dispatch();

		// AchievementCondition keyobtain checks
		AchievementManager.Instance.UpdateAchievementsWithKey(data);
	}
	public void AddKey(string guid) {
		var newKey = AddressableSingletonScriptableObject<KeyDatabase>.Instance.GetEntry(guid);
		AddKey(newKey);
	}

	public bool ContainsKey(KeyData data) {
		// An int key counts as held once added, whatever its count.
		return obtainedKeys.Contains(data) || obtainedIntKeys.ContainsKey(data);
	}
	public bool ContainsKey(string guid) {
		var newKey = AddressableSingletonScriptableObject<KeyDatabase>.Instance.GetEntry(guid);
		return newKey != null && ContainsKey(newKey);
	}

	public int GetKeyValue(KeyData data) {
		if (!(data is IntKeyData)) {
			UnityEngine.Debug.LogError("Can't get key value of data " + data.Guid + " since it is not an Int Key!");
			// -1 marks a key that is not an int key; an int key never added returns 0 below.
			return -1;
		}
		
		int val;
		if (obtainedIntKeys.TryGetValue(data, out val)) {
			return val;
		}
		return 0;
	}
	public int GetKeyValue(string guid) {
		var newKey = AddressableSingletonScriptableObject<KeyDatabase>.Instance.GetEntry(guid);
		return GetKeyValue(newKey);
	}

	public void ClearAll() {
		// Clears both collections without dispatching any key events.
		obtainedKeys.Clear();
		obtainedIntKeys.Clear();
	}
}
