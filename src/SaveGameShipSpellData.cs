/*
 * Per-slot ship spell state: an integer per spell string key and a list of equipped ship spell
 * strings, reached through currSaveFileInstance, which is null without a current slot.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Gardaro;
using UnityEngine;

[Serializable]
public class SaveGameShipSpellData {
	public static SaveGameShipSpellData currSaveFileInstance {
		get {
			return SaveGameManager.Instance.currSaveSlot?.saveGameShipSpellData;
		}
	}

	// FIELDS

	public Dictionary<string, int> shipSpellSaveData = new Dictionary<string, int>();

	public List<string> equippedShipSpellSaveData = new List<string>();
}
