/*
 * Sets the shared game context's quest autosave block flag, which QuestComplete checks before
 * autosaving, then finishes.
 */
using HutongGames.PlayMaker;
using Entitas.Unity;

[ActionCategory("Custom - Quests")]
[Note("Note that this only disables autosaving from quest completion, but not from other sources.")]
public class DisableQuestAutoSaving : FsmStateAction
{
    public override void OnEnter()
    {
        Contexts.sharedInstance.game.isQuestAutoSaveBlocked = true;

        Finish();
    }
}
