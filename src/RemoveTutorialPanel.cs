/*
 * Closes the tutorial panel that AddTutorialPanel leaves open and finishes at once, without
 * waiting for the close.
 */
using HutongGames.PlayMaker;

[ActionCategory("Custom - UI")]
public class RemoveTutorialPanel : FsmStateAction
{
    public override void OnEnter()
    {
        Contexts.sharedInstance.gUI.tutorialPanel.value.CompletePresentation(true, null);
        Finish();
    }
}
