using System;
using System.Collections.Generic;
using UnityEngine;
using Gardaro;

[Serializable]
public class SaveGameSpellData {
	public static SaveGameSpellData currSaveFileInstance {
		get {
			return SaveGameManager.Instance.currSaveSlot?.savedGameSpellData;
		}
	}

    /// <summary>
    /// We directly store Guids since spells are meant to be the same across players (e.g. spell's damage is a flat
    /// value in SpellData).
    /// Note that the number of each spell in the pick up is spellInventory. 
    /// </summary>
	public Dictionary<string, int> spellSaveData = new Dictionary<string, int>();

    /// <summary>
    /// We store Guids since spells are meant to be the same across players (e.g. spell's damage is a flat
    /// value in SpellData).
    ///
    /// Saved with fixed size, kUnityMaxPlayers (i.e. if a player's index is empty, meaning no spells equipped, then
    /// a null value/empty string is stored). 
    ///
    /// Guaranteed to have size of kUnityMaxPlayers after startup (so don't need to expand on retrieval).
    /// </summary>
    public List<List<string>> equippedSpellData = new List<List<string>>{
        new List<string>(),
        new List<string>()
    };

    /// <summary>
    /// Input map per player, laid out like equippedSpellData: one inner list per player index,
    /// starting with two empty lists. Keep both outer lists the same length.
    /// </summary>
    public List<List<int>> equippedSpellDataInputMap = new List<List<int>>{
        new List<int>(),
        new List<int>()
    };
}
