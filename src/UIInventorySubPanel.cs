using DG.Tweening;
using Sigtrap.Relays;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using ProjectStar.UI;

/// <summary>
/// Base for panels inside a controller panel: shows and hides through button links and the parent's
/// relays, tracks per-player focus, and reports animation state through a GUI entity.
/// </summary>
public class UIInventorySubPanel : UIBehaviour
{
    [Header(" [Base Sub Panel ]")]
    protected UIControllerPanel controllerPanel;
    public Canvas canvas;
    public GameObject displayObject;

    [Tooltip("panel is shown at start without any activation links")]
    public bool shownOnStart = false;

    [Tooltip("if true, it will have elements that are selectable once shown")]
    public bool selectableOnShow = false;
    [Tooltip("can we navigate with gamepad/keyboard arrows, if so track with handicon")]
    public bool navigationalSelectable = false;
    public UIButton defaultButtonSelection;
    public List<UIAnimBase> UIAnimations = new List<UIAnimBase>();

    [Tooltip("when pressed, it will activate this panel, if this button is not provided panel show by default")]
    public List<UIButton> activationBtns = new List<UIButton>();

    [Tooltip("when this button is deselected, it will hide this panel")]
    public List<UIButton> deActivationBtns = new List<UIButton>();

    [Tooltip("when these buttons are selected confirmed, it will hide this panel")]
    public List<UIButton> selectedConfirmedHidePanelBtns = new List<UIButton>();

    protected CanvasGroup canvasGroup;

    public bool isShowing { get; protected set; }

    [Tooltip("In some cases, we want the panel to be ready even before animation is done, 1.0f is default and it means entire animation must be completed before panel is ready")]
    [Range(0.0f, 1.0f)]
    public float panelAnimationCompletionParam = 1.0f;

    public Relay onPanelPreshowInit = new Relay();
    public Relay onPanelShow = new Relay();
    public Relay onPanelShowCompleted = new Relay();
    public Relay onPanelHide = new Relay();
    public Relay onPanelHideCompleted = new Relay();
    public Relay<float> onPanelShowCompletionUpdate = new Relay<float>();

    protected virtual void OnControllerPanelPreshowInit() { }
    protected virtual void OnControllerPanelShow() { }
    protected virtual void OnControllerPanelHide() { }
    protected virtual void OnControllerPanelHideComplete() { }
    protected virtual void OnPanelHideComplete(bool previouslyIsShowing) { }

    public virtual UIButton GetContentFirstSelectableUIButton()
    {
        return null;
    }

    /// <summary>
    /// Holds player IDs so focus stays on while any one player still focuses the panel.
    /// </summary>
    protected HashSet<int> focusedPlayerIDTable = new HashSet<int>();
    private bool inFocusValue = false;
    /// <summary>
    /// Every assignment calls InFocusToggled, even when the value does not change.
    /// </summary>
    public bool inFocus { get { return inFocusValue; } private set { inFocusValue = value; InFocusToggled(); } }

    public bool IsPlayerFocused(int playerID) { return focusedPlayerIDTable.Contains(playerID); }
    /// <summary>
    /// Sets the flag without recording a player, so UnFocus cannot clear it until some player has
    /// been focused and later removed.
    /// </summary>
    public void SetFocusFlag()
    {
        inFocus = true;
    }

    public void SetFocusAllPlayers()
    {
        var playerGroup = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId);
        foreach (var player in playerGroup)
        {
            SetFocus(player.playerId.value);
        }
    }

    public void UnFocusAllPlayers()
    {
        var playerGroup = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId);
        foreach (var player in playerGroup)
        {
            UnFocus(player.playerId.value);
        }
    }

    public void SetFocus(int playerID)
    {
        inFocus = true;
        focusedPlayerIDTable.Add(playerID);
    }

    // setting inFocus to false is not sufficient as we want to know the last ui controller which is focusing this panel
    // so we can use input command to push action from that input as time as it shares the same playerID in input PlayerInputData value
    public void UnFocus(int playerID)
    {
        if (focusedPlayerIDTable.Contains(playerID))
        {
            // no doubt we already have focus flag from somewhere else which has the same playerID
            // however, typically we would only explicitly want to unfocus if this is the latest focus
            focusedPlayerIDTable.Remove(playerID);
        }

        // Also runs when the ID was never focused, so it can clear a flag that was set through
        // SetFocusFlag.
        if (focusedPlayerIDTable.Count == 0)
        {
            // definetely unfocus then...
            inFocus = false;
        }
    }

    protected virtual void InFocusToggled() { }

    public virtual UIButton GetDefaultButtonSelection()
    {
        return defaultButtonSelection;
    }

    public bool isAnimating { get; protected set; }

    protected override void Awake()
    {
        base.Awake();

        // A panel that is itself a controller panel does not attach to a parent controller, which
        // would otherwise subscribe it to its own relays.
        if (GetComponent<UIControllerPanel>() == null) controllerPanel = GetComponentInParent<UIControllerPanel>();

        canvasGroup = GetComponent<CanvasGroup>();
        isAnimating = false;
        isShowing = false;

        foreach (var btn in activationBtns)
        {
            btn.OnSelectionConfirmed.AddListener((btn, playerID) => { Show(btn); });
            btn.OnReselectionConfirmed.AddListener((btn, playerID, isMouseInput) => { ReShow(btn, playerID, isMouseInput); });
        }

        foreach (var btn in deActivationBtns)
            btn.OnDeselectionConfirmed.AddListener((btn) => { Hide(); });

        foreach (var btn in selectedConfirmedHidePanelBtns)
            btn.OnSelectionConfirmed.AddListener((btn, playerIndex) => { Hide(); });

        if (controllerPanel != null)
        {
            // Each preshow init of the parent re-evaluates this sub-panel, showing it only when
            // shownOnStart is set, otherwise hiding it.
            controllerPanel.onPanelPreshowInit.AddListener(() => { OnControllerPanelPreshowInit(); RefreshState(); });
            controllerPanel.onPanelShow.AddListener(() => { OnControllerPanelShow(); });
            controllerPanel.onPanelHide.AddListener(() => { Hide(); OnControllerPanelHide(); });
            controllerPanel.onPanelHideCompleted.AddListener(() => { OnControllerPanelHideComplete(); });
        }

        // Starts hidden with no animation so the canvas is off until something shows it.
        Hide(false);
    }

    void RefreshState()
    {
        if (shownOnStart && CanShow())
        {
            Show(null);
            return;
        }

        Hide();
    }

    public virtual IEnumerable<UIButton> GetSelectableUIButtons()
    {
        var uiBtns = GetComponentsInChildren<UIButton>();
        foreach (var btn in uiBtns)
        {
            yield return btn;
        }
    }

    protected virtual bool CanShow()
    {
        return !isShowing;
    }

    /// <summary>
    /// Mouse reselection skips the default-selection logic so the pointer's choice is kept.
    /// </summary>
    protected virtual void ReShow(UIButton activateBtn, int playerID, bool isMouseInput)
    {
        if (!isMouseInput) DefaultButtonSelectionHelper(activateBtn);
    }

    public virtual void Show(UIButton activateBtn)
    {
        if (!CanShow()) return;

        if (controllerPanel)
        {
            // Queued with the controller until the show routine starts, so the controller knows a
            // panel is about to appear.
            controllerPanel.AddToShowPanelQue(this, activateBtn);
        }

        StartCoroutine(ShowDelayRoutine(activateBtn));
    }

    void DefaultButtonSelectionHelper(UIButton activateBtn)
    {
        var defSelectedBtn = GetDefaultButtonSelection();
        if (defSelectedBtn != null)
        {
            // Tab buttons get special treatment
            // only tab buttons can have multiple buttons that link to the same tab.
            // hence there is a need to reconfirm select the tab button
            if (defSelectedBtn.GetComponent<UITabBtn>()) defSelectedBtn.SelectConfirm();

            var players = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId);
            foreach (var player in players)
            {
                var uiPlayer = Contexts.sharedInstance.gUI.GetEntityWithPlayerUIButtonSelection(player.playerId.value);

                // The panel, on the other hand, only gets the initial button only if it is empty
                // otherwise it gets ignored. This makes the panel always load asking to fill in its selection
                // however, if the selection was previously selected before, it will leave it as is.
                if (uiPlayer != null && uiPlayer.playerUIButtonSelection.button == null && !uiPlayer.playerUIButtonSelection.isMouseInput)
                {
                    uiPlayer.playerUIButtonSelection.button = activateBtn;
                }
            }
        }
    }

    protected virtual bool PlayShowIntroUIAnimations()
    {
        return true;
    }

    IEnumerator ShowDelayRoutine(UIButton activateBtn)
    {
        canvas.enabled = true;

        isAnimating = true;
        float animDuration = 0f;
        // Every intro starts at once; the wait below uses only the longest one.
        if (UIAnimations != null && PlayShowIntroUIAnimations())
        {
            foreach (var anim in UIAnimations)
            {
                anim.PlayIntro(displayObject, null);

                // For panel show, play all at once, sort by longest duration.
                if (anim.animDuration > animDuration) animDuration = anim.animDuration;
            }
        }

        isShowing = true;
        // register this panel as currently animating in relevant context so its easier to query
        // than managing lifecycle states in multiple levels
        if (animDuration > 0f && Contexts.sharedInstance.gUI.GetEntityWithUIIsAnimatingPanel(this) == null)
        {
            var go = Contexts.sharedInstance.gUI.CreateEntity();
            go.ReplaceUIIsAnimatingPanel(this);
        }

        // dispatch an event that panel will be shown at begining of its show process.
        // this is directly mean to sequence more lite processs such as less visual updates
        // so those things will be ready for panel visual showing process to make them interactable at the time
        // hence we call it a "preshow" init state.
        onPanelPreshowInit?.Dispatch();

        // must be done immediately after invoking show init so we will have an updated result.
        DefaultButtonSelectionHelper(activateBtn);

        // give a frame for preshow init to proceed before firing panel showing.
        yield return null;
        onPanelShow?.Dispatch();

        // If the panel was added to the controller show queue, remove it now as the anim sequence has
        // begun playing. This ensures the controller canvas state does not get reevaluated
        // as the controller queue goes back to no queued panels available to shows.
        if (controllerPanel != null)
            controllerPanel.RemoveFromShowPanelQue(this);

        // Calculate total show duration here.
        // at the moment, we just assume that the longest duration anim is the "show animation of the panel"
        float totalDuration = animDuration * panelAnimationCompletionParam;
        float counter = 0f;
        while (counter < totalDuration)
        {
            counter += Time.unscaledDeltaTime;
            onPanelShowCompletionUpdate?.Dispatch(counter / totalDuration);
            yield return null;
        }

        // panel is no longer animating, hence
        // remove the entity once we are down animating
        var animatingCtx = Contexts.sharedInstance.gUI.GetEntityWithUIIsAnimatingPanel(this);
        if (animatingCtx != null) animatingCtx.isDestroyed = true;

        onPanelShowCompleted?.Dispatch();
        // Cleared only after onPanelShowCompleted, so listeners still see the panel as animating
        // and a Hide called from them returns early.
        isAnimating = false;

        UITabBtnTooltipHandler.RefreshToolTips();
    }

    public virtual void Hide(bool playAnim = true, Action hideAnimCompleted = null)
    {
        // Hides are ignored while any animation runs, including the show intro; the inventory
        // panel's hide depends on this.
        if (isAnimating)
            return;

        if (selectableOnShow)
        {
            controllerPanel?.navigationTracker?.RemoveTrackPanelSelectables(this);
        }

        // If there are no anims, just turn off the canvas object
        if (UIAnimations == null || UIAnimations.Count == 0 || !playAnim)
        {
            HideComplete(hideAnimCompleted);
            return;
        }

        isAnimating = true;

        // Only the longest outro completes the hide, so the canvas is not switched off while
        // shorter animations still play.
        UIAnimBase longestAnim = UIAnimHelper.GetLongestPlayingAnim(UIAnimations);
        for (int i = 0; i < UIAnimations.Count; i++)
        {
            var animation = UIAnimations[i];
            animation.PlayOutro(displayObject, () =>
            {
                if (animation == longestAnim)
                {
                    HideComplete(hideAnimCompleted);
                }
            });
        }

        if (longestAnim.animDuration > 0f && Contexts.sharedInstance.gUI.GetEntityWithUIIsAnimatingPanel(this) == null)
        {
            var go = Contexts.sharedInstance.gUI.CreateEntity();
            go.AddUIIsAnimatingPanel(this);
        }
        if (UIAnimations.Count == 0)
        {
            HideComplete(hideAnimCompleted);
        }

        onPanelHide?.Dispatch();
    }

    /// <summary>
    /// Captures isShowing before clearing it so overrides can tell a real hide from a redundant
    /// one.
    /// </summary>
    protected virtual void HideComplete(Action hideAnimCompleted)
    {
        var prevIsShowing = isShowing;
        canvas.enabled = false;
        isAnimating = false;
        isShowing = false;

        if (hideAnimCompleted != null) hideAnimCompleted();

        // dispatch event to connect to mono hide state which can next sequence zoom controllers show states
        onPanelHideCompleted.Dispatch();

        OnPanelHideComplete(prevIsShowing);

        // remove the entity once we are down animating
        var animatingCtx = Contexts.sharedInstance.gUI.GetEntityWithUIIsAnimatingPanel(this);
        if (animatingCtx != null) animatingCtx.isDestroyed = true;

        // Also ends a show routine still in progress, so a late show-completed cannot follow the
        // hide.
        StopAllCoroutines();
    }
}
