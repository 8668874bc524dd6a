/*
 * Per-slot equipment state: an integer per equipment string key, equipped lists that start as two
 * empty inner lists, and an active weapon string per player index, reached through
 * currSaveFileInstance.
 */
using System;
using System.Collections.Generic;
using Gardaro;
using UnityEngine;

[Serializable]
public class SaveGameEquipmentData {

	public static SaveGameEquipmentData currSaveFileInstance {
		get {
			return SaveGameManager.Instance.currSaveSlot?.savedEquipmentData;
		}
	}

	// FIELDS
	public Dictionary<string, int> equipmentSaveData = new Dictionary<string, int>();

	public List<List<string>> equippedEquipmentData = new List<List<string>>{
			new List<string>(),
			new List<string>()
		};

	public Dictionary<int, string> playersActiveWeaponSaveData = new Dictionary<int, string>();
}
