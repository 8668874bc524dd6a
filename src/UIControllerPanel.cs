/*
 * Top-level inventory panel that coordinates its sub panels' intro. On Show it turns off mouse
 * interaction mode and blocks UI input for a share of the longest running sub panel animation. It
 * then shows the hand icons, snaps them to the first selection and dispatches onReadyForInput. Sub
 * panels register through AddToShowPanelQue and report back through RemoveFromShowPanelQue; once
 * every queued panel has reported, the selectable ones go to the navigation tracker. While
 * showing, a per-frame coroutine keeps mouse input blocked as long as any registered panel is
 * still animating.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.PlayerLoop;

public class UIControllerPanel : UIInventorySubPanel
{
    [Header(" [ Controller Panel Specifics ] ")]
    public UIButton closePanelBtn;
    public CustomUINavigationTracker navigationTracker;
    /// <summary>
    /// Set by the first AddToShowPanelQue call of a round and cleared in OnAllShowPanelComplete.
    /// </summary>
    private UIButton activateBtnCache;

    protected bool initialShowSnapHandIcon;

    /// <summary>
    /// showList holds panels still being shown; showListCache collects the finished ones until the
    /// whole round completes.
    /// </summary>
    List<UIInventorySubPanel> showList = new List<UIInventorySubPanel>();
    List<UIInventorySubPanel> showListCache = new List<UIInventorySubPanel>();
    public List<UIInventorySubPanel> animatedPanels = new List<UIInventorySubPanel>();

    [Tooltip("param of intro animation duration to re-allow input, 1 being wait for entire animation")]
    [Range(0f, 1f)]
    public float introDurationAllowInputParam = 0.8f;
    public Sigtrap.Relays.Relay onReadyForInput = new Sigtrap.Relays.Relay();
    [Tooltip("first panel to be active")]
    public UIInventorySubPanel startPanel;

    private Coroutine trackInputBlockerRoutine;

    public override void Show(UIButton activateBtn)
    {
        base.Show(activateBtn);

        Contexts.sharedInstance.gUI.isUIMouseInteractionMode = false;

        // The duration is measured now, from the entities flagged as animating panels at the
        // moment Show runs.
        StartCoroutine(WaitForShowIntroCompletion(GetLongestSubPanelsAnimDuration()));
        trackInputBlockerRoutine = StartCoroutine(TrackInputBlocker());
    }

    IEnumerator WaitForShowIntroCompletion(float duration)
    {
        Contexts.sharedInstance.input.HideCursor();


        navigationTracker.HideHandIcons();

        Contexts.sharedInstance.gUI.isUIInputBlocked = true;
        // This is a realtime wait, so the delay ignores Time.timeScale.
        yield return new WaitForSecondsRealtime(duration * introDurationAllowInputParam);

        Contexts.sharedInstance.gUI.isUIInputBlocked = false;

        navigationTracker.ShowHandIcons();

        //controller panels are responsible for finding any child panel's 
        //first selectable and directing the hand towards it.
        var firstPanelSelection = GetDefaultButtonSelection();
        // When this panel has no default selection, the start panel's default is used instead.
        if (firstPanelSelection == null && startPanel != null)
        {
            firstPanelSelection = startPanel.GetDefaultButtonSelection();
        }
        navigationTracker.SnapAllHandIcons(firstPanelSelection);

        onReadyForInput?.Dispatch();
    }

    public virtual void Exit() { }

    protected override void OnPanelHideComplete(bool previouslyIsShowing)
    {
        if (previouslyIsShowing)
        {
            // The exit event is only raised for a hide that follows a shown state.
            Contexts.sharedInstance.gUI.ReplaceUIControllerPanelExitEvent(this);
        }
    }

    protected void StopTrackingInputBlocker()
    {
        if (trackInputBlockerRoutine != null)
            StopCoroutine(trackInputBlockerRoutine);
        trackInputBlockerRoutine = null;
    }

    protected void CleanupPlayerUIButtonSelections()
    {
        foreach (var guiEntity in Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.PlayerUIButtonSelectConfirmHeld))
        {
            // Held confirm entities are flagged destroyed before the per-player selections are
            // cleared.
            guiEntity.isDestroyed = true;
        }

        Contexts.sharedInstance.gUI.ClearAllPlayerUIButtonSelections();
    }

    protected float GetLongestSubPanelsAnimDuration()
    {
        var longestDuration = 0f;
        //ask sub panels on how long their animation duration is.
        //and find the one that is the longest.
        foreach (var uiEntity in Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.UIIsAnimatingPanel))
        {
            foreach (var anim in uiEntity.uIIsAnimatingPanel.value.UIAnimations)
            {
                // Returns 0 when no entity is animating, which makes the intro wait zero.
                if (anim.animDuration > longestDuration)
                    longestDuration = anim.animDuration;
            }
        }

        return longestDuration;
    }

    public void AddToShowPanelQue(UIInventorySubPanel panelRef, UIButton activateBtn)
    {
        // showList is not deduplicated, so a panel added twice must be removed twice before the
        // round completes; animatedPanels never holds duplicates.
        showList.Add(panelRef);

        if (!animatedPanels.Contains(panelRef))
        {
            animatedPanels.Add(panelRef);
        }

        if (activateBtnCache == null)
        {
            activateBtnCache = activateBtn;
        }
    }

    public void RemoveFromShowPanelQue(UIInventorySubPanel panelRef)
    {
        showList.Remove(panelRef);
        showListCache.Add(panelRef);

        // Completion fires whenever the list is empty after a remove.
        if (showList.Count <= 0)
        {
            OnAllShowPanelComplete();
        }
    }

    protected virtual void OnAllShowPanelComplete()
    {
        foreach (var panel in showListCache)
        {
            if (panel.selectableOnShow)
                navigationTracker.AddTrackPanelSelectables(panel);
        }

        showListCache.Clear();
        activateBtnCache = null;
    }

    IEnumerator TrackInputBlocker()
    {
        while (isShowing)
        {
            // Iterates backwards so that removing a finished panel does not skip the next one.
            for (int i = animatedPanels.Count - 1; i >= 0; i--)
            {
                var panel = animatedPanels[i];
                if (panel && !panel.isAnimating)
                {
                    animatedPanels.Remove(panel);
                }
            }

            if (animatedPanels.Count > 0)
            {
                Contexts.sharedInstance.gUI.isUIInputMouseBlocked = true;
            }
            else
            {
                Contexts.sharedInstance.gUI.isUIInputMouseBlocked = false;
            }

            yield return null;

        }
    }
}
