/*
 * Base class for menu screens. InitializeScreen gathers the screen's usable buttons, links them
 * into a vertical wrap-around navigation ring and picks the first as the default. Show clears
 * leftover button flags, registers the screen with the navigation tracker, selects the default for
 * each player and blocks clicks until the show animation ends. It also pushes the screen onto the
 * shared screen stack and hooks the controller's close button, so a back press pops the stack and
 * reshows the previous screen. InitializeScreen must run before Show, because Show iterates the
 * button list it fills.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Sigtrap.Relays;

public class UIScreen : UIInventorySubPanel
{
    [Header("[ Panel Control Settings ]")]
    public bool overwriteSelectConfirm = true;
    /// <summary>
    /// When false, the screen is not pushed onto the screen stack, and a back press does not pop
    /// it.
    /// </summary>
    protected bool keepTrackCurrentScreen = true;
    public UIButton backButton;

    [Tooltip("Tick this if the navigation is to be manually set up for more complex cases.")]
    protected bool customNavigationSetup;
    protected AudioContext audioContext;
    protected InputContext inputContext;
    protected FrameworkContext frameworkContext;
    protected GUIContext guiContext;
    protected List<UIButton> buttons;

    protected override void Awake()
    {
        audioContext = Contexts.sharedInstance.audio;
        inputContext = Contexts.sharedInstance.input;
        frameworkContext = Contexts.sharedInstance.framework;
        guiContext = Contexts.sharedInstance.gUI;

        base.Awake();
    }

    public virtual void InitializeScreen()
    {
        SetupNavigationForButtons(customNavigationSetup);
        // Added as a persistent listener, so the hand icons are shown after every completed show,
        // not just the first.
        onPanelShowCompleted.AddListener(() => controllerPanel.navigationTracker.ShowHandIcons());
    }

    public override void Show(UIButton activateBtn)
    {
        // If the panel was previously open state, we remove any strokes set onto the button from the input events
        foreach (var button in buttons)
        {
            // Disabled buttons keep their flags.
            if (!button.buttonState.HasFlag(UIButton.ButtonState.Disabled))
            {
                button.CleanupFlags();
            }
        }

        backButton?.CleanupFlags();

        var activeBtn = GetDefaultButtonSelection();

        if (!controllerPanel.navigationTracker.trackedPanels.Contains(this))
        {
            controllerPanel.navigationTracker.AddTrackPanelSelectables(this);
        }

        if (activeBtn != null)
        {
            // Every player entity gets the default button selected.
            var players = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId);
            foreach (var p in players)
            {
                activeBtn.Select(p.playerId.value);
            }
        }

        // Clicks stay blocked while the panel shows; AddOnce restores them on the next show
        // completion only.
        canvasGroup.blocksRaycasts = false;
        onPanelShowCompleted.AddOnce(() => canvasGroup.blocksRaycasts = true);

        if (guiContext.hasUIScreenStack)
        {
            // The screen is pushed only when it is not already in the stack, so a screen reshown
            // by back navigation is not added twice.
            if (!guiContext.uIScreenStack.value.FindFirst(this))
            {
                if (keepTrackCurrentScreen)
                { 
                    guiContext.uIScreenStack.value.Push(this); 
                }
            }
        }

        RegisterBackTrackToPreviousScreen();
        base.Show(activateBtn);
    }

    protected virtual void SetupNavigationForButtons(bool customNavigation)
    {
        GetActiveAndEnabledButtons(out buttons);

        // We skip this custom navigation setups (up down right left setups) if 'customNavigation' is true
        if (customNavigation) return;

        var btnCount = buttons.Count;
        if (btnCount == 1)
        {
            defaultButtonSelection = buttons[0];
            return;
        }

        for (int i = 0; i < btnCount; i++)
        {
            var btn = buttons[i];
            if (btn.gameObject.activeSelf)
            {
                var wideNav = btn.navigation;
                wideNav.mode = Navigation.Mode.Explicit;
                // Navigation wraps around: with 3 buttons, 0 goes down to 1 and up to 2, and 2
                // goes down to 0. Left and right keep whatever the copied navigation held.
                var down = buttons[i + 1 == btnCount ? 0 : i + 1];
                wideNav.selectOnDown = down;
                var up = buttons[i - 1 < 0 ? btnCount - 1 : i - 1];
                wideNav.selectOnUp = up;
                // Navigation is a struct, so the edited copy must be assigned back.
                btn.navigation = wideNav;
            }
        }

        if (btnCount > 0)
        {
            defaultButtonSelection = buttons[0];
        }
    }

    protected virtual bool GetActiveAndEnabledButtons(out List<UIButton> newBtns)
    {
        // Buttons on inactive objects are skipped, and the rest come in hierarchy order, which
        // fixes the navigation order. The method always returns true.
        var buttons = GetComponentsInChildren<UIButton>(includeInactive: false);
        var activeBtns = new List<UIButton>();
        foreach (var btn in buttons)
        {
            if (!btn.buttonState.HasFlag(UIButton.ButtonState.Disabled))
            {
                if (btn.navigation.mode != Navigation.Mode.None)
                {
                    activeBtns.Add(btn);
                }
            }
        }
        newBtns = activeBtns;
        return true;
    }

    protected void RegisterBackTrackToPreviousScreen()
    {
        if (controllerPanel.closePanelBtn == null || !overwriteSelectConfirm) { return; }

        // Removing any previous back track registers
        controllerPanel.closePanelBtn.OnSelectionConfirmed.RemoveAll(keepList: true);

        // When back track button is triggered
        controllerPanel.closePanelBtn.OnSelectionConfirmed.AddListener((btm, playerIndex) =>
        {
            // A back press is ignored while navigation is halted, while the screen is hidden or
            // animating, or when it has no back button.
            if (controllerPanel.navigationTracker.haltNavigation)
            {
                return;
            }

            if (backButton == null || !isShowing || isAnimating)
            {
                return;
            }

            backButton?.SelectConfirm(playerIndex, isMouseInput: false);
            backButton?.DeselectConfirm();

            if (keepTrackCurrentScreen)
            {
                var stack = guiContext.uIScreenStack.value;
                // At least two entries are needed, so the bottom screen is never popped.
                if (guiContext.hasUIScreenStack && stack.Count > 1)
                {
                    stack.Pop();
                    var previousScreen = stack.Peek();
                    if (previousScreen != null)
                    {
                        previousScreen.Show(null);
                    }
                }
            }
        }, false);
    }

    /// <summary>
    /// Halting also makes the back-press listener above return early.
    /// </summary>
    public void UpdateNavigationInputs(bool haltNavigation)
    {
        controllerPanel.navigationTracker.haltNavigation = haltNavigation;
        canvasGroup.blocksRaycasts = !haltNavigation;
    }
}
