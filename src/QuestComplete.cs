/*
 * Completes the quest owned by this FSM. It removes the quest's points of interest, adds its
 * completion key to the save file, counts the completion toward achievements, and tells the
 * QuestBehaviour the quest is complete. It then autosaves at the configured save area unless quest
 * autosaving is blocked. saveAreaType decides which of the three save-area fields is used, and
 * HideIf hides the other two in the inspector.
 */
using System;
using HutongGames.PlayMaker;
using Entitas.Unity;
using ProjectStar;
using Gardaro;
using UnityEngine;
using Gardaro.ProjectStar;

[ActionCategory("Custom - Quests")]
public class QuestComplete : FsmStateAction
{
    public SaveAreaType saveAreaType;

    [HideIf(nameof(DontUseSaveParrot))]
    public SaveStoneBehaviour saveParrot;
    
    [HideIf(nameof(DontUsePortalSaveZone))]
    public InstancePortalBehaviour savePortal;
    
    [HideIf(nameof(DontUseAutoSaveZone))]
    [Title("Spawn Point")]
    public SaveSpawnPointBehaviour autoSaveZone;

    public bool DontUseSaveParrot() => saveAreaType != SaveAreaType.SAVEPARROT;
    public bool DontUsePortalSaveZone() => saveAreaType != SaveAreaType.PORTALSAVEZONE;
    public bool DontUseAutoSaveZone() => saveAreaType != SaveAreaType.SAVESPAWNPOINT_OR_AUTOSAVEZONE;

    public override void OnEnter()
    {
        // Without a QuestBehaviour, or when the game is over, the action returns without calling
        // Finish.
        if (!Owner.TryGetComponent(out QuestBehaviour questBehaviour))
        {
            return;
        }

        if (Contexts.sharedInstance.framework.isGameOver)
        {
            return;
        }
        
        // remove POI
        AddressableSingletonScriptableObject<PointOfInterestHandler>.Instance.RemoveQuestPointsOfInterest(questBehaviour.questData);

        var keyData = questBehaviour.questData.questCompleteKey;

        // A missing key is only logged, and execution carries on to the ContainsKey check.
        if (keyData == null)
        {
            Debug.LogError($"Quest Complete Key is not assigned for quest {questBehaviour.questData.name}!");
        }
        // The achievement counters rise only the first time the key is added, so replaying the
        // state does not count the quest twice. Hidden-item quests also count toward
        // FIND_HIDDEN_ITEMS.
        if (!SaveGameKeyData.currSaveFileInstance.ContainsKey(keyData))
        {
            SaveGameKeyData.currSaveFileInstance.AddKey(keyData);
            SingletonMonoBehaviour<SaveGameManager>.Instance.currSaveSlot.achievementTracker[AchievementCondition.COMPLETE_QUESTS_COUNT] += 1;
            if (AddressableSingletonScriptableObject<QuestDatabase>.Instance.hiddenItemQuestList.Contains(questBehaviour.questData))
            {
                SingletonMonoBehaviour<SaveGameManager>.Instance.currSaveSlot.achievementTracker[AchievementCondition.FIND_HIDDEN_ITEMS] += 1;
            }
        }

        // This runs even when the key was already in the save file.
        questBehaviour.OnCompleteQuest();
        
        // This flag is set by DisableQuestAutoSaving and cleared by EnableQuestAutoSaving.
        if (!Contexts.sharedInstance.game.isQuestAutoSaveBlocked)
        {
            // If the field for the chosen type is unassigned, the save is skipped. Each case
            // passes true as the second AutoSave argument.
            switch (saveAreaType)
            {
                case SaveAreaType.SAVESPAWNPOINT_OR_AUTOSAVEZONE:
                    if (autoSaveZone != null)
                    {
                        SingletonMonoBehaviour<SaveGameManager>.Instance.autoSaves.AutoSave(autoSaveZone, true);
                    }
                    break;
                case SaveAreaType.PORTALSAVEZONE:
                    if (savePortal != null)
                    {
                        SingletonMonoBehaviour<SaveGameManager>.Instance.autoSaves.AutoSave(savePortal, true);
                    }
                    break;
                case SaveAreaType.SAVEPARROT:
                    if (saveParrot != null)
                    {
                        SingletonMonoBehaviour<SaveGameManager>.Instance.autoSaves.AutoSave(saveParrot, true);
                    }
                    break;
            }
        }

        Finish();
    }

    public override string ErrorCheck()
    {
        // This check only reports a missing QuestBehaviour on the owner.
        if (!Owner.TryGetComponent(out QuestBehaviour questBehaviour))
        {
            return $"No QuestBehaviour detected in owner GameObject!";
        }
        return "";   
    }
}
