/*
 * Fills a held UI button over time and raises a tick event each time the fill completes, then
 * repeats while the same button stays held. Each time the held-confirm component is added or
 * replaced, the system does one of three things: a null button resets the state, a new button
 * resets it and adopts the new one, and the same button advances one tick. The fill level, timers
 * and pause flag are kept in fields between frames, so only one button is tracked at a time.
 */
using System.Collections.Generic;
using UnityEngine;
using Entitas;

public class SelectableUIButtonHeldHandler : ReactiveSystem<GUIEntity>
{
    public SelectableUIButtonHeldHandler(Contexts contexts) : base(contexts.gUI) 
    {
    }

    /// <summary>
    /// The button currently being filled; it is null after a reset until a non-null button arrives.
    /// </summary>
    UIButton UIButtonHeld;
    float holdFillParam = 0;
    float timeCounter = 0;
    /// <summary>
    /// Holds the value timeCounter had on the last filling tick, so that filling can resume at the
    /// same point on the curve after the post-complete pause.
    /// </summary>
    float heldDuration = 0;
    float resetFillDuration = .15f;
    bool holdPause = false;
    protected override void Execute(List<GUIEntity> entities)
    {
        foreach (var e in entities)
        {
            var button = e.playerUIButtonSelectConfirmHeld.button;
            if (button == null)
            {
                // A null button ends the hold, so the fill animates back to empty and the shared
                // sample is set to zero.
                ResetHeld();
            }
            else if ( UIButtonHeld != button )
            {
                // Resetting before taking the new button lets the previous button's fill animate
                // out. The first event for a new button only adopts it and does not tick.
                ResetHeld();
                UIButtonHeld = button;
            }
            else
            {
                ProcessTick();
            }
        }
    }

    void ProcessTick()
    {
        var UIButtonCfg = AddressableSingletonScriptableObject<GameConfig>.Instance.UIConfigRef;
        var fillContriubutionSpeed = UIButtonCfg.UIButtonHoldFillContributionSpeedModifier;
        // Unscaled time is used, so the fill keeps running while time scale is zero, for example
        // when the game is paused.
        timeCounter += Time.unscaledDeltaTime;
        var fillDuration = 0.3f;

        if (holdPause)
        {
            // While paused, timeCounter counts up from the zero set in TickComplete, so this
            // measures the delay since the fill completed.
            if (timeCounter >= UIButtonCfg.UIButtonHoldTickPostCompleteDelay)
            {
                timeCounter = heldDuration;
                holdFillParam = 0;
                holdPause = false;
                // A duration of zero makes UpdateFill snap the fill to empty rather than animating
                // it down.
                fillDuration = 0;
            }
        }
        else if (holdFillParam >= 1)
            TickComplete();
        else
        {
            // The curve sample grows with hold time. For example, a contribution of 0.5 with a
            // speed of 4 at a 0.02s delta adds 0.04 to the fill in one frame.
            var fillContribution = UIButtonCfg.UIButtonHoldFillModifierCurve.Evaluate(timeCounter / UIButtonCfg.UIButtonHoldFillModifierCurveSampleInvSpeed);
            Contexts.sharedInstance.gUI.ReplaceUIButtonHeldConfirmedNormalizedSample(fillContribution);
            holdFillParam += fillContribution * fillContriubutionSpeed * Time.unscaledDeltaTime;
            heldDuration = timeCounter;
        }

        if (UIButtonHeld != null)
            UIButtonHeld.UpdateFill(holdFillParam, fillDuration);
    }

    void TickComplete()
    {
        // The event is raised on a new entity, so other systems can react to each completed fill
        // separately.
        Contexts.sharedInstance.gUI.CreateEntity().ReplaceSelectionConfirmHeldTickCompleteEvent(UIButtonHeld);
        timeCounter = 0;
        holdPause = true;
    }

    void ResetHeld()
    {
        timeCounter = 0;
        holdFillParam = 0;
        holdPause = false;
        heldDuration = 0;
        Contexts.sharedInstance.gUI.ReplaceUIButtonHeldConfirmedNormalizedSample(0);
        // UpdateFill must run before the reference is cleared, or the old button would be left
        // showing its partial fill.
        if (UIButtonHeld != null)
            UIButtonHeld.UpdateFill(0, resetFillDuration);
        UIButtonHeld = null;
    }

    protected override bool Filter(GUIEntity entity)
    {
        // Every collected entity is processed, including those whose button is null, because a
        // null button is the signal to reset.
        return true;
    }

    protected override ICollector<GUIEntity> GetTrigger(IContext<GUIEntity> context)
    {
        return context.CreateCollector(GUIMatcher.PlayerUIButtonSelectConfirmHeld);
    }
}
