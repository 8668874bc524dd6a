/*
 * A PlayMaker action that shows the full-screen image splash described by UIInfo with input
 * switched to the UI state. The state finishes only when the panel's close callback pops that
 * input state.
 */
using HutongGames.PlayMaker;

[ActionCategory("Custom - UI")]
public class AddFullScreenImage : FsmStateAction
{
    public FullScreenImageSplashUIInfo UIInfo;

    [ReadonlyAttribute]
    public int[] actionUniqueIDs = new int[] { -1 };

    public override void OnEnter()
    {
        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);

        Contexts.sharedInstance.gUI.fullScreenImageSplashPanel.value.Show(UIInfo, () =>
            {
                Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop);
                Finish();
                PlayMakerUtils.UpdateFsmThisFrame(Fsm);
            });
    }
}
