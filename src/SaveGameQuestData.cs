/*
 * Per-slot map from a quest key string to its saved QuestSaveData, reached through
 * currSaveFileInstance, which is null when no slot is current.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Gardaro;
using UnityEngine;

[Serializable]
public class SaveGameQuestData {

	public static SaveGameQuestData currSaveFileInstance {
		get {
			return SaveGameManager.Instance.currSaveSlot?.savedQuestData;
		}
	}

	// FIELDS

	public Dictionary<string, QuestSaveData> questStates = new Dictionary<string, QuestSaveData>();
}
