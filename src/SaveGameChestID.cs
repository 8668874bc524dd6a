/*
 * Records which chests have been obtained in the current save slot, as a set of ChestID entries
 * reached through currSaveFileInstance. Adding a new entry fires the chest-specific event, then
 * the general obtained event, and then increments the open-chests achievement counter of the
 * current slot. The GUID overloads resolve the entry from the chest database and then defer to the
 * ChestID overloads.
 */
using System;
using System.Collections.Generic;
using Gardaro;

[Serializable]
public class SaveGameChestID {
	public static SaveGameChestID currSaveFileInstance {
		get {
			// Null when SaveGameManager has no current slot, so callers must check the result
			// before use.
			return SaveGameManager.Instance.currSaveSlot?.savedChestData;
		}
	}

	// FIELDS
	HashSet<ChestID> obtainedKeys = new HashSet<ChestID>();

	// PUBLIC METHODS
	public void AddChestID(ChestID data) {
		// Already added
		if (obtainedKeys.Contains(data)) {
			// Repeat adds stop here, so the events and the achievement counter fire at most once
			// per chest.
			return;
		}
		
		if(data == null) {
			return;
		}
		
		obtainedKeys.Add(data);
		Relays.chestEvents.GetChestIDEvent(data).Dispatch();
		Relays.chestEvents.chestIDObtained.Dispatch(data);

		//Achievement
		SaveGameManager.Instance.currSaveSlot.achievementTracker[AchievementCondition.OPEN_CHESTS_COUNT]++;
	}
	public void AddKey(string guid) {
		var chestKey = AddressableSingletonScriptableObject<ChestDatabase>.Instance.GetEntry(guid);
		AddChestID(chestKey);
	}

	public bool ContainsKey(ChestID data) {
		return obtainedKeys.Contains(data);
	}
	public bool ContainsKey(string guid) {
		var chestKey = AddressableSingletonScriptableObject<ChestDatabase>.Instance.GetEntry(guid);
		return ContainsKey(chestKey);
	}

	public void Clear() {
		obtainedKeys.Clear();
	}
}
