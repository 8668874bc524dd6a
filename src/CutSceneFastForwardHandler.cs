/*
 * Speeds up cutscenes while the skip-dialog input is held and brings the speed back down when it
 * is released. Each frame, Execute looks at held UI commands for the skip action that are flagged
 * as repeating, which start fast forward, and at released commands for the same action, which stop
 * it. Fast forward starts only when input is in the UI state, a cutscene is running, fast forward
 * is not blocked and not already on. Starting tweens Time.timeScale up and steps idle panels.
 * Stopping clears the flag and the held skip commands, then tweens the scale back.
 */
using DG.Tweening;
using Entitas;

using System.Collections.Generic;

public class CutSceneFastForwardHandler : IExecuteSystem
{
    /// <summary>
    /// Input action id that both the held and the released command loops match against.
    /// </summary>
    private const int SkipDialogActionId = 72;

    private IGroup<GUIEntity> UICommandEntities;
    private IGroup<GUIEntity> UICommandReleasedEntities;
    private IGroup<InputEntity> inputStateCommandsEntities;

    public CutSceneFastForwardHandler(Contexts contexts)
    {
        this.UICommandEntities = contexts.gUI.GetGroup(GUIMatcher.UICommand);
        this.UICommandReleasedEntities = contexts.gUI.GetGroup(GUIMatcher.UICommandReleased);
    }

    public void Execute()
    {
        foreach(GUIEntity e in UICommandEntities)
        {
            // Only commands flagged as repeating start fast forward; later repeats in the same
            // hold return early because isCutSceneFastForward is already set.
            if(e.uICommand.inputTypeID == SkipDialogActionId && (e.uICommand.repeating))
            {
                ProceedFastForwardActive();
            }
        }

        foreach(GUIEntity r in UICommandReleasedEntities)
        {
            if (r.uICommandReleased.inputTypeID == SkipDialogActionId)
            {
                ProceedFastForwardInActive();
            }
        }
    }

    private void ProceedFastForwardActive()
    {
        if (InputContextExtensions.GetCurrentInputState(Contexts.sharedInstance.input) != InputState.UI) return;
        if (Contexts.sharedInstance.game.isCutSceneFastForward || !Contexts.sharedInstance.game.isInCutscene || Contexts.sharedInstance.game.isCutSceneFastForwardBlocked) return;

        Contexts.sharedInstance.game.isCutSceneFastForward = true;

        float maxTimeScale = AddressableSingletonScriptableObject<GameConfig>.Instance.development.cutSceneFastforwardTimeScale;

        // Killing the shared tween id first stops a running slow-down from fighting this speed-up;
        // each tween goes from the current scale over 0.5 seconds.
        DOTween.Kill("CutSceneFastForwardTween");
        DOTween.To(() => UnityEngine.Time.timeScale, value => UnityEngine.Time.timeScale = value, maxTimeScale, 0.5f).SetId("CutSceneFastForwardTween");

        HashSet<GUIEntity> uiEntities = Contexts.sharedInstance.gUI.GetEntitiesWithUIPanelDisplayStatus(true);
        foreach(GUIEntity entity in uiEntities)
        {
            if(entity.hasUIPanelBaseView)
            {
                UIPanelBase panelBase = entity.uIPanelBaseView.value;
                // Each visible panel that is not animating advances one step per activation;
                // panels still animating are skipped.
                if(!panelBase.isAnimating)
                {
                    panelBase.AdvanceStep();
                }
            }
        }
    }

    public static void ProceedFastForwardInActive()
    {
        // We don't have to set isMouseInput = false here
        // since the release input is a normal input function
        // It will occur right after the repeat input function

        if (!Contexts.sharedInstance.game.isCutSceneFastForward) return;

        ForceProceedFastForwardInActive();
    }

    public static void ForceProceedFastForwardInActive()
    {
        // Clear the notion of fast forwarding so the game can carry on without that info
        // somewhere else

        IGroup<GUIEntity> UICommandEntities = Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.UICommand);

        foreach (GUIEntity e in UICommandEntities)
        {
            if (e.uICommand.inputTypeID == SkipDialogActionId)
            {
                e.uICommand.isMouseInput = false;
                // Setting the id to -1 stops this command from matching SkipDialogActionId in
                // Execute, so a key that is still held cannot start fast forward again through the
                // same command.
                e.uICommand.inputTypeID = -1;
            }
        }

        Contexts.sharedInstance.game.isCutSceneFastForward = false;

        DOTween.Kill("CutSceneFastForwardTween");
        // The target is GameplayHelper.GetTimeScale() rather than 1, so whatever base time scale
        // the game reports is restored.
        DOTween.To(() => UnityEngine.Time.timeScale, value => UnityEngine.Time.timeScale = value, GameplayHelper.GetTimeScale(), 0.5f).SetId("CutSceneFastForwardTween");
    }
}
