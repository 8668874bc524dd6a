/*
 * Holds the throttled autosave and the checks that span one slot's manual and auto saves.
 * AutoSaveNoUpdate writes the current save slot to its autosave path, unless too little time has
 * passed since the last autosave or a cutscene or scene transition is in progress; a deliberate
 * autosave skips all of those checks. SaveGameProfile pairs the manual and auto save of one slot
 * and reports whether either of them qualifies for the Mew Game reward or for New Game Plus
 * conversion.
 */
using System.Collections.Generic;
using Gardaro;
using UnityEngine;

[System.Serializable]
public class AutoSaveGameDataContainer {

	/// <summary>
	/// Static, so one throttle time is shared by every container; it starts at 0 and holds
	/// DateTime.Now ticks.
	/// </summary>
	public static long lastAutoSaveTime;

	public Dictionary<int, SaveGameData> saveSlots = new Dictionary<int, SaveGameData>();
	
	public void AutoSaveNoUpdate(int slotNum, bool deliberateAutosave = false) {
		var newAutoSaveTime = System.DateTime.Now.Ticks;

		if (!deliberateAutosave) {
			// The difference is in 100 ns ticks; the first call after start always passes, because
			// lastAutoSaveTime begins at 0.
			if (newAutoSaveTime -  lastAutoSaveTime < Constants.MIN_TICKS_BETWEEN_AUTOSAVES) {
				return;
			}

			//Disallow autosave if player is performaning action or in level transition.
			if (Contexts.sharedInstance.game.hasCutsceneOwner && Contexts.sharedInstance.game.cutsceneOwner.value!=null) {
				if (!Contexts.sharedInstance.framework.hasSceneChangeStatus) {
					return;
				}
				else {
					if (Contexts.sharedInstance.framework.sceneChangeStatus.status != SceneChangeStatus.None &&
						Contexts.sharedInstance.framework.sceneChangeStatus.status != SceneChangeStatus.TransitOutroEnd) {
						return;
					}
				}
			}
			// Even outside a cutscene, any scene change stage other than None or TransitOutroEnd
			// blocks the autosave.
			if (Contexts.sharedInstance.framework.hasSceneChangeStatus && Contexts.sharedInstance.framework.sceneChangeStatus.status != SceneChangeStatus.None &&
				Contexts.sharedInstance.framework.sceneChangeStatus.status != SceneChangeStatus.TransitOutroEnd) {
				return;
			}
		}


		var currSavegame = SaveGameManager.Instance.currSaveSlot;
		// SaveToFile resets mostRecentSavedType to manual, so the auto type has to be set after
		// this call returns.
		currSavegame.SaveToFile(currSavegame.autoSavePath, true);
		currSavegame.mostRecentSavedType = SaveGameType.AUTO_SAVE;
		// Recorded for deliberate autosaves too, so they also delay the next regular autosave.
		lastAutoSaveTime = newAutoSaveTime;
	}
}

public class SaveGameProfile
{
    public SaveGameData manualSave;
    public SaveGameData autoSave;

    public SaveGameProfile(SaveGameData manualSave, SaveGameData autoSave)
    {
        this.manualSave = manualSave;
        this.autoSave = autoSave;
    }

    /// <summary>
    /// True when either save exists, is not a Mew Game and is no longer marked as a new save.
    /// </summary>
    public bool CanGiveMewGameReward()
    {
        return (autoSave != null && autoSave.IsMewGame == false && !autoSave.isNewSave
                || manualSave != null && manualSave.IsMewGame == false && !manualSave.isNewSave);
    }
    
    /// <summary>
    /// True when either save exists, is not a Mew Game and has its canConvertToNewGamePlus flag
    /// set.
    /// </summary>
    public bool CanConvertNewGamePlus()
    {
        return (autoSave != null && autoSave.IsMewGame == false && autoSave.canConvertToNewGamePlus
                || manualSave != null && manualSave.IsMewGame == false && manualSave.canConvertToNewGamePlus);
    }
}
