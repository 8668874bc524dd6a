/*
 * Clears the quest autosave block flag that QuestComplete checks, which lets its autosave run
 * again, then finishes.
 */
using HutongGames.PlayMaker;
using Entitas.Unity;

[ActionCategory("Custom - Quests")]
public class EnableQuestAutoSaving : FsmStateAction
{
    public override void OnEnter()
    {
        Contexts.sharedInstance.game.isQuestAutoSaveBlocked = false;

        Finish();
    }
}
