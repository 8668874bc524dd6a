/*
 * Per-slot lists of awarded and of used quest item strings, reached through currSaveFileInstance;
 * the same string can appear in both lists.
 */
using System.Collections.Generic;
using Gardaro;

[System.Serializable]
public class SaveGameQuestItemData {

	public static SaveGameQuestItemData currSaveFileInstance {
		get {
			return SaveGameManager.Instance.currSaveSlot?.savedGameQuestItemData;
		}
	}
    
	public List<string> awardedQuestItemData = new List<string>();

	public List<string> usedQuestItemData = new List<string>();
}
