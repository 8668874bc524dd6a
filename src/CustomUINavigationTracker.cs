using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Gardaro;
using Gardaro.Core;
using Sigtrap.Relays;

// Give keyboard and controller navigation feedback to help the player know which menu UI element is selected

public class CustomUINavigationTracker : MonoBehaviour, IUICommandReleasedListener, IPlayerUIButtonSelectionListener, IUICommandListener
{
    /// <summary>
    /// One entry per tracked player; the list is indexed by player index, so entries are expected
    /// to sit at their own player index.
    /// </summary>
    [Serializable]
    public class SelectionInfo
    {
        public int playerIndex;
        public UIButton targetBtn;
        /// <summary>
        /// True while a gamepad/keyboard move tween is running; directional input for this player
        /// is ignored until it clears, except in single player UI mode.
        /// </summary>
        public bool handIconMoving;

        public SelectionInfo(UIButton targetBtnValue, bool handIconMovingValue, int playerIndexValue)
        {
            this.targetBtn = targetBtnValue;
            this.handIconMoving = handIconMovingValue;
            this.playerIndex = playerIndexValue;
        }
    }

    public UIControllerPanel controllerPanel;
    public List<GameObject> playerIcons = new List<GameObject>();
    /// <summary>
    /// Shared by every hand icon fade, both show and hide.
    /// </summary>
    const float handIconFadeDuration = 0.22f;

    [Header("[ Debug ]")]
    public List<SelectionInfo> selections = new List<SelectionInfo>();
    /// <summary>
    /// Entries here get their selectables re-added to trackedElements only the first time the panel
    /// is added.
    /// </summary>
    public List<UIInventorySubPanel> trackedPanels = new List<UIInventorySubPanel>(); // panels which should have their selectables automatically be tracked whenever they activate
    public List<UIButton> trackedElements = new List<UIButton>();

    /// <summary>
    /// While set, OnUICommand ignores all input, and mouse-driven selection changes are ignored
    /// when navigation trackers overlap.
    /// </summary>
    public bool haltNavigation;
    public Relay<int> onBacktrackNavigation = new Relay<int>();

    // Caching of the Move Animation Coroutines
    Coroutine moveRoutineP1Cache;
    /// <summary>
    /// Only players 0 and 1 have cached move coroutines; moves for any higher index are never
    /// stopped when a new move starts.
    /// </summary>
    Coroutine moveRoutineP2Cache;

    // For detecting mouse movement while the panel is active
    Vector2 mousePosCache;

    /// <summary>
    /// Listeners are attached on show and removed on hide, so input is only received while the
    /// controller panel is showing.
    /// </summary>
    void Awake()
    {
        // Clears any serialized or stale selections and deactivates the icons before the first
        // show.
        ResetTracking();

        // register and deregister input listeners as the controller panel's states change
        this.controllerPanel.onPanelShow.AddListener(() =>
        {
            var UIEntity = Contexts.sharedInstance.gUI.uICommandOwnerEntity;
            UIEntity.AddUICommandListener(this);
            UIEntity.AddUICommandReleasedListener(this);

            foreach (var e in Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.PlayerUIButtonSelection))
            {
                e.AddPlayerUIButtonSelectionListener(this);
            }
        });

        this.controllerPanel.onPanelShowCompleted.AddListener(() =>
        {
            this.StartCoroutine(TrackMouseMovementRoutine());
        });

        this.controllerPanel.onPanelHide.AddListener(() =>
        {
            var UIEntity = Contexts.sharedInstance.gUI.uICommandOwnerEntity;
            UIEntity.RemoveUICommandListener(this, true);
            UIEntity.RemoveUICommandReleasedListener(this, true);

            // Tracking is reset before coroutines stop; the caches are nulled because
            // StopAllCoroutines leaves them pointing at dead coroutines.
            ResetTracking();
            this.StopAllCoroutines();
            moveRoutineP1Cache = null;
            moveRoutineP2Cache = null;

            foreach (var e in Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.PlayerUIButtonSelection))
            {
                // Guarded because entities created after the show never received this listener.
                if (e.hasPlayerUIButtonSelectionListener)
                {
                    e.RemovePlayerUIButtonSelectionListener(this, true);
                }
            }
        });
    }

    /// <summary>
    /// Ends on its own once the panel stops showing; it is restarted on every show-completed event.
    /// </summary>
    IEnumerator TrackMouseMovementRoutine()
    {
        while (this.controllerPanel.isShowing)
        {
            // Constantly run check to show cursor if mouse is continuously moving
            if (Vector2.Distance(mousePosCache, Input.mousePosition) >= Mathf.Epsilon)
            {
                // Any movement at all shows the cursor again, even if a gamepad just hid it.
                Contexts.sharedInstance.input.ShowCursor();
            }

            // Cached every frame so only movement since the last frame counts.
            mousePosCache = Input.mousePosition;

            yield return null;
        }
    }


    #region HAND ICON TOGGLING

    /// <summary>
    /// Make hand icon visible - play UI animation
    /// </summary>
    public void ShowHandIcons()
    {
        for (int i = 0; i < this.playerIcons.Count; i++)
        {
            this.playerIcons[i].transform.DOKill();
            ToggleHandIcon(true, i);
        }
    }

    public void ShowHandIcon(int playerID)
    {
        this.playerIcons[playerID].transform.DOKill();
        ToggleHandIcon(true, playerID);
    }

    /// <summary>
    /// Hide Hand Icon of the player - play UI animation
    /// </summary>
    public void HideHandIcon(int playerID)
    {
        this.playerIcons[playerID].transform.DOKill();
        ToggleHandIcon(false, playerID);
    }

    /// <summary>
    /// Move the Hand Icon of a player to the center of the screen and hide it - APPEARS to fade away as it moves.
    /// </summary>
    /// <param name="playerID">The player ID of the Hand Icon</param>
    public void MoveHandIconToScreenCenterAndHide(int playerID)
    {
        // The fade starts at 75% of the move, so for 0.3s it begins at 0.225s and ends at 0.445s,
        // after the icon arrives.
        float duration = 0.3f;
        Vector3 screenCenterPos = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f);
        GameObject playerIcon = this.playerIcons[playerID];
        playerIcon.transform.DOKill();
        playerIcon.transform.DOMove(screenCenterPos, duration).SetUpdate(true);

        foreach (Image playerIconImage in playerIcon.GetComponentsInChildren<Image>())
        {
            playerIconImage.DOKill();
            // Tweens run with unscaled time so they still play while the game is paused.
            playerIconImage.DOFade(0.0f, handIconFadeDuration).SetUpdate(true).SetDelay(duration * 0.75f);
        }
    }

    public void MoveHandIconsToScreenCenterAndHideImmediate()
    {
        Vector3 screenCenterPos = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f);
        for (int i = 0; i < this.playerIcons.Count; i++)
        {
            GameObject playerIcon = this.playerIcons[i];
            playerIcon.transform.DOKill();
            playerIcon.transform.position = screenCenterPos;

            foreach (Image playerIconImage in playerIcon.GetComponentsInChildren<Image>())
            {
                playerIconImage.DOKill();
                var col = playerIconImage.color;
                col.a = 0.0f;
                playerIconImage.color = col;
            }
        }
    }

    /// <summary>
    /// Make all player(s) Hand Icon invisible
    /// </summary>
    public void HideHandIcons()
    {
        for (int i = 0; i < this.playerIcons.Count; i++)
        {
            this.playerIcons[i].transform.DOKill();
            ToggleHandIcon(false, i);
        }
    }

    /// <summary>
    /// Show/ Hide Hand Icon of the player - immediate
    /// </summary>
    /// <param name="show">Set true to show Hand Icon, false to hide it</param>
    /// <param name="targetIndex">The player ID of the Hand Icon</param>
    public void ToggleHandIconImmediate(bool show, int targetIndex)
    {
        GameObject playerIcon = this.playerIcons[targetIndex];
        float valueAmt = show ? 1.0f : 0.0f;

        foreach (Image playerIconImage in playerIcon.GetComponentsInChildren<Image>())
        {
            playerIconImage.DOKill();
            playerIconImage.SetAlpha(valueAmt);
        }
    }

    // Show/hide the hand icon associated with Mouse Input
    void ToggleMouseHandIcon(bool valueFlag)
    {
        int mousePlayerID = SingletonMonoBehaviour<ControllerManager>.Instance.GetKBMPlayerID(); // allows the MousePlayerID to be overriden per time based on activeControllerIndicies, otherwise default to mousePlayerID
        bool singlePlayer = Contexts.sharedInstance.gUI.isSinglePlayerUIInteractionMode;

        if (singlePlayer == false)
        {
            // Out-of-range IDs are dropped in multiplayer mode; in single player mode the ID is
            // ignored and icon 0 is used.
            if (mousePlayerID < 0 || mousePlayerID > this.playerIcons.Count - 1)
            {
                return;
            }
        }

        int targetIndex = singlePlayer ? 0 : mousePlayerID;
        ToggleHandIcon(valueFlag, targetIndex);
    }

    void ToggleHandIcon(bool show, int targetIndex)
    {
        UIInfoConfig uiInfoConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.UIInfoConfig;
        GameObject playerIcon = playerIcons[targetIndex];
        float endFadeValue = show ? 1.0f : 0.0f;

        foreach (Image playerIconImage in playerIcon.GetComponentsInChildren<Image>())
        {
            // Only icon 0 swaps its sprite, and only when it is shown; hiding keeps whichever
            // sprite it had.
            if (show && targetIndex == 0 == true) // player 1 hand icon can change based on Single Player Mode or not
            {
                // The combined sprite needs both single player UI interaction and co-op mode,
                // since one cursor then stands for all players.
                bool isCoopMode = Contexts.sharedInstance.gUI.isSinglePlayerUIInteractionMode && Contexts.sharedInstance.gameState.isCoOpMode;
                playerIconImage.sprite = isCoopMode ? uiInfoConfig.PlayersHandIconCombined : uiInfoConfig.P1HandIcon;
            }

            playerIconImage.DOKill();
            playerIconImage.DOFade(endFadeValue, handIconFadeDuration).SetUpdate(true); // fade in
        }
    }
    #endregion


    #region TRACKING

    /// <summary>
    /// Reset the selections list and hide all the player icons
    /// </summary>
    void ResetTracking()
    {
        // Deselecting before Clear keeps buttons from staying highlighted for players that are no
        // longer tracked.
        foreach (var selection in selections)
        {
            selection.targetBtn?.Deselect();
        }

        selections.Clear();

        foreach (var icon in playerIcons)
        {
            //ensure that the icon tween is always stopped
            icon.transform.DOKill();
            // Icons are deactivated, not faded, so they stay hidden until TrackSelectablePanel or
            // a snap turns them back on.
            icon.SetActive(false);
        }
    }

    public void RemoveTrackPanelSelectables(UIInventorySubPanel panel)
    {
        if (trackedPanels.Contains(panel))
        {
            this.StopTrackSelectablePanel(panel);
            trackedPanels.Remove(panel);
        }
    }

    // Called by subscribers automatically when panel is being shown (e.g, onShowCompleted)
    public void AddTrackPanelSelectables(UIInventorySubPanel panel)
    {
        bool alreadyInPanelsListFlag = true;

        if (trackedPanels.Contains(panel) == false)
        {
            alreadyInPanelsListFlag = false;
            trackedPanels.Add(panel);
        }

        // Passes true only on the first add, so selectables are never appended to trackedElements
        // twice.
        TrackSelectablePanel(panel, !alreadyInPanelsListFlag);
    }

    public void StopTrackSelectablePanel(UIInventorySubPanel panel) // called by window collapsable to clean up new menu's selections and selectables
    {
        if (panel && panel.GetSelectableUIButtons() != null)
        {
            foreach (var selectable in panel.GetSelectableUIButtons())
            {
                if (selectable)
                {
                    trackedElements.Remove(selectable);
                }
            }

            panel.UnFocusAllPlayers();
        }
    }

    public void TrackSelectablePanel(UIInventorySubPanel panel, bool newPanel) // called by window collapsable to clean up new menu's selections and selectables
    {
        // Without a default button the existing selections are kept and nothing is reset.
        UIButton defaultButton = panel.GetDefaultButtonSelection();

        if (defaultButton)
        {
            ResetTracking();

            foreach (var player in Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId))
            {
                int playerID = player.playerId.value;

                // set default selection of the players only if a UIPlayerButtonSelection exists in the world and tied to the player
                if (Contexts.sharedInstance.gUI.GetEntityWithPlayerUIButtonSelection(playerID) is GUIEntity e)
                {
                    UIButton targetBtn = e.playerUIButtonSelection.button;

                    // A player with no current selection starts on the panel's default button.
                    if (targetBtn == null)
                        targetBtn = defaultButton;

                    // Assumes playerID is a valid index into playerIcons.
                    playerIcons[playerID].SetActive(true);
                    // Selections are added in group order, but other methods index selections by
                    // player ID, so both orders must match.
                    selections.Add(new SelectionInfo(targetBtn, false, playerID));

                    if (Contexts.sharedInstance.gUI.isSinglePlayerUIInteractionMode)
                        break;
                }
            }
        }

        // make sure the selectables assigned to panels which are always shown already in the trackedPanels are tracked
        if (newPanel && panel && panel.navigationalSelectable && panel.GetSelectableUIButtons() != null)
        {
            foreach (var selectable in panel.GetSelectableUIButtons())
            {
                if (selectable)
                {
                    trackedElements.Add(selectable);
                }
            }
        }

        // important to be called in FUCNTION LATE. This will give each focusable each players' focus flags via the UIFrame component attached to adjacent game object
        panel.SetFocusFlag();
    }

    #endregion



    #region INPUT HANDLING

    /// <summary>
    /// Receives UI inputs and handles controller navigation of the UI
    /// </summary>
    /// <param name="entity"></param>
    /// <param name="negativeInput"></param>
    /// <param name="inputTypeID"></param>
    /// <param name="player"></param>
    /// <param name="isMouseInput"></param>
    /// <param name="repeating"></param>
    public void OnUICommand(GUIEntity entity, bool negativeInput, int inputTypeID, GameEntity player, bool isMouseInput, bool repeating)
    {
        if (!this.controllerPanel.isShowing || this.haltNavigation)
        {
            return;
        }

        // Mouse select never hides the cursor, since case 14 only sets the flag for non-mouse
        // input.
        bool hideCursor = false; // flag to determine if we should hide the cusor after input call - set to true if we're calling a controller graph selectable navigation input (vertical/horizontal/ui select/ui backtrack)

        // determine input command type
        switch (inputTypeID)
        {
            // Input type IDs match the game's input action table: 14 select, 15 back, and the rest
            // directional.
            case 14: // UI select
                if (!isMouseInput)
                {
                    UISelectableSubmitInput(player, repeating);
                    hideCursor = true;
                }
                break;
            case 15: // UI backtrack navigation
                BacktrackNavigation(player);
                hideCursor = true;
                break;
            // 33 to 36 reach the navigation handler, but FindSelectableNeighbour only resolves 26
            // and 27, so they never move the selection.
            case 26:
            case 27:
            case 33:
            case 34:
            case 35:
            case 36:
                UICommandNavigationInputSelectableHandler(negativeInput, inputTypeID, player);
                hideCursor = true;
                break;
        }

        // Only check for cursor hide if it's Player 1 using gamepad as UI input
        int kbmID = SingletonMonoBehaviour<ControllerManager>.Instance.GetKBMPlayerID();
        if (player.hasPlayerId)
        {
            // The cursor is hidden only for the keyboard/mouse player, and never while the map
            // panel has focus.
            if (hideCursor && kbmID == player.playerId.value && !Contexts.sharedInstance.gUI.mapPanel.value.inFocus)
            {
                Contexts.sharedInstance.input.HideCursor();
                Contexts.sharedInstance.gUI.isUIMouseInteractionMode = false;
            }
        }
    }

    public void BacktrackNavigation(int playerIndex, bool selectPrevNavigation = true)
    {
        // Indices past the selection count are ignored, so backtracking with no tracked selection
        // does nothing.
        if (playerIndex < selections.Count)
        {
            UIButton targetBtn = selections[playerIndex].targetBtn;

            if (targetBtn)
            {
                // Backtrack restores the previously saved button selection, if it exists, otherwise there's nothing to restore to.
                if (targetBtn.prevNavigationLink)
                {
                    targetBtn.Deselect();

                    if (selectPrevNavigation)
                        targetBtn.prevNavigationLink.Select(playerIndex, false);
                }
                else
                {
                    // exit the current panel if you've gotten to the default button
                    controllerPanel.Exit();
                }
            }
        }
    }

    // This handles the appropriate player's tracker property changes and calls its overloaded backtrack method
    void BacktrackNavigation(GameEntity inputPlayer)
    {
        if (inputPlayer != null)
        {
            // Assumes the entity has a player ID; unlike the other handlers this one does not
            // check hasPlayerId.
            int playerIndex = Contexts.sharedInstance.gUI.isSinglePlayerUIInteractionMode ? 0 : inputPlayer.playerId.value;
            BacktrackNavigation(playerIndex);
            // Dispatched even when nothing was tracked and no backtrack happened.
            onBacktrackNavigation?.Dispatch(playerIndex);
        }
    }

    UIButton GetPlayerCurrSelection(GameEntity inputPlayer)
    {
        if (inputPlayer != null)
        {
            if (inputPlayer.hasPlayerId)
            {
                int playerIndex = Contexts.sharedInstance.gUI.isSinglePlayerUIInteractionMode ? 0 : inputPlayer.playerId.value;
                
                if (playerIndex < selections.Count)
                {
                    UIButton targetBtn = selections[playerIndex].targetBtn;

                    if (targetBtn)
                    {
                        targetBtn.TryGetComponent(out UIButton targetUIButton);
                        return targetUIButton;
                    }
                }
            }
        }
        return null;
    }

    public void OnUICommandReleased(GUIEntity entity, int inputTypeID, GameEntity player, bool isMouseInput)
    {
        if (inputTypeID == 14 && !isMouseInput)
        {
            UISelectableSubmitInputReleased(player);
        }
    }

    void UISelectableSubmitInputReleased(GameEntity inputPlayer)
    {
        UIButton targetUIButton = GetPlayerCurrSelection(inputPlayer);
        if (targetUIButton == null)
        {
            return;
        }

        int playerIndex = Contexts.sharedInstance.gUI.isSinglePlayerUIInteractionMode ? 0 : inputPlayer.playerId.value;
        targetUIButton.SelectionConfirmedHeldReleased(playerIndex, false);
    }

    void UISelectableSubmitInput(GameEntity inputPlayer, bool repeating)
    {
        UIButton targetUIButton = GetPlayerCurrSelection(inputPlayer);
        if (targetUIButton == null)
        {
            return;
        }

        // Submit is ignored while any panel is animating, so a press during a show or hide
        // transition is lost.
        if (Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.UIIsAnimatingPanel).count > 0)
        {
            return;
        }

        // Uses index 0 in single player mode, matching the release handler.
        int playerIndex = Contexts.sharedInstance.gUI.isSinglePlayerUIInteractionMode ? 0 : inputPlayer.playerId.value;
        if (repeating)
        {
            targetUIButton.SelectionConfirmedHeld(playerIndex, false);
        }
        else
        {
            targetUIButton.SelectConfirm(playerIndex, false);
        }
    }

    void UICommandNavigationInputSelectableHandler(bool negavtiveInput, int inputTypeID, GameEntity inputPlayer)
    {
        if (!inputPlayer.hasPlayerId)
            return;

        bool spModeTicked = Contexts.sharedInstance.gUI.isSinglePlayerUIInteractionMode;
        int playerIndex = spModeTicked ? 0 : inputPlayer.playerId.value;

        // Exits early when nothing is tracked, before any selection lookup.
        if (selections.Count <= 0 || playerIndex < 0)
            return;

        UIButton targetUIButton = GetPlayerCurrSelection(inputPlayer);
        if (targetUIButton == null)
        {
            return;
        }

        // For each player, check if hand icon is still not moving - unless single player active, then this doesn't matter
        SelectionInfo info = this.selections.Find(item => { return item.playerIndex == playerIndex; });
        // In single player mode a new move interrupts the one in flight instead of being blocked.
        if (!spModeTicked && info != null)
        {
            if (info.handIconMoving == true)
            {
                return;
            }
        }

        // Find the targetted neighbour of the current selection
        Selectable targetSelectableNeighbour = this.FindSelectableNeighbour(negavtiveInput, inputTypeID, targetUIButton);

        // If there is, select the neighbouring selectable
        if (targetSelectableNeighbour != null)
        {
            // A neighbour with no UIButton gets no selection change.
            if (targetSelectableNeighbour.GetComponent<UIButton>() is UIButton neighbourUIButton && neighbourUIButton)
            {
                neighbourUIButton.Select(playerIndex, false);
                return;
            }
        }
        else
        {
            // Reselects the current button only when the player's selection component holds no
            // button, which restores focus after it was cleared.
            if (Contexts.sharedInstance.gUI.GetEntityWithPlayerUIButtonSelection(inputPlayer.playerId.value) is GUIEntity e)
            {
                if (e.playerUIButtonSelection.button == null)
                {
                    targetUIButton.Select(playerIndex, false);
                }
            }
        }
    }

    Selectable FindSelectableNeighbour(bool negavtiveInput, int inputTypeID, UIButton targetBtn)
    {
        Selectable neighbourSelectable = null;
        switch (inputTypeID)
        {
            case 26: // horizontal navigation
                neighbourSelectable = negavtiveInput ? targetBtn.FindSelectableOnLeft() : targetBtn.FindSelectableOnRight();
                break;
            case 27: // vertical navigation
                // Negative vertical input maps to down, positive to up.
                neighbourSelectable = negavtiveInput ? targetBtn.FindSelectableOnDown() : targetBtn.FindSelectableOnUp();
                break;
        }


        if (neighbourSelectable)
        {
            // Is the parent canvas of targetSelectable disabled?
            var parentCanvas = neighbourSelectable.GetComponentInParent<Canvas>();
            // Neighbours under a disabled canvas are treated as absent so focus never moves onto
            // hidden UI.
            if (parentCanvas && !parentCanvas.enabled)
            {
                return null;
            }
        }

        return neighbourSelectable;
    }

    #endregion



    #region MOVING TO DESTINATION

    /// <summary>
    /// Show a player's Hand Icon and immediately snap its position to the navigation selection.
    /// </summary>
    /// <param name="playerID">ID of the player's Hand Icon</param>
    /// <param name="defaultButton">Last selected UIButton in the menu panel</param>
    public void SnapPlayerHandIcon(int playerID, UIButton defaultButton)
    {
        GameObject playerIcon = this.playerIcons[playerID];
        playerIcon.gameObject.SetActive(true);
        playerIcon.transform.DOKill();

        foreach (Image playerIconImage in playerIcon.GetComponentsInChildren<Image>())
        {
            playerIconImage.DOKill();
            var col = playerIconImage.color;
            col.a = 1.0f;
            playerIconImage.color = col;
        }

        if (defaultButton != null)
        {
            // The moving flag is cleared only when a position was set; a null button leaves any
            // in-flight move flag as it was.
            playerIcon.transform.position = defaultButton.GetHandIconSelectionPosition();
            if (playerID < this.selections.Count)
            {
                SelectionInfo info = this.selections[playerID];
                if (info != null)
                {
                    info.handIconMoving = false;
                }
            }
        }
    }

    /// <summary>
    /// Show all player's Hand Icon and immediately snap its position to the navigation selection.
    /// </summary>
    /// <param name="defaultButton">Last selected UIButton in the menu panel</param>
    public void SnapAllHandIcons(UIButton defaultButton)
    {
        int playerCount = SingletonMonoBehaviour<ControllerManager>.Instance.playerNum;
        for (int id = 0; id < playerCount; id++)
        {
            SnapPlayerHandIcon(id, defaultButton);
            // In single player mode only icon 0 is snapped.
            if (Contexts.sharedInstance.gUI.isSinglePlayerUIInteractionMode)
            {
                break; // only one icon needs to be shown
            }
        }
    }

    public void RefreshSelection(UIButton button, int playerIndex, bool isMouseInput = false)
    {
        // Out-of-range indices are dropped, so selections for untracked players never move an
        // icon.
        if (this.selections.Count <= 0 || playerIndex < 0 || playerIndex >= this.selections.Count)
        {
            return;
        }

        this.selections[playerIndex].targetBtn = button;

        if (button != null)
        {
            GameObject playerIcon = this.playerIcons[playerIndex];
            playerIcon.gameObject.SetActive(true);

            if (isMouseInput)
            {
                // Mouse selection snaps the icon instead of tweening it.
                this.StartCoroutine(WaitToSetMousePosition(playerIndex, button));
            }
            else if (Vector2.Distance(new Vector2(playerIcon.transform.position.x, playerIcon.transform.position.y), new Vector2(button.transform.position.x, button.transform.position.y)) >= Mathf.Epsilon)
            {
                this.selections[playerIndex].handIconMoving = true;
                playerIcon.transform.DOKill();

                if (playerIndex == 0 && moveRoutineP1Cache != null) { this.StopCoroutine(moveRoutineP1Cache); }
                if (playerIndex == 1 && moveRoutineP2Cache != null) { this.StopCoroutine(moveRoutineP2Cache); }

                Coroutine _moveIconRoutine = this.StartCoroutine(HandMoveRoutine(playerIcon, playerIndex, button));

                if (playerIndex == 0) { moveRoutineP1Cache = _moveIconRoutine; }
                if (playerIndex == 1) { moveRoutineP2Cache = _moveIconRoutine; }
            }
        }
    }

    /// <summary>
    /// Shared by all players; while it is set, every running move routine quits so it cannot
    /// overwrite the mouse snap.
    /// </summary>
    bool handIconSlatedForMouseSnapping = false;
    IEnumerator WaitToSetMousePosition(int playerIndex, UIButton button)
    {
        GameObject playerIcon = this.playerIcons[playerIndex];

        playerIcon.transform.DOKill();
        foreach (Image playerIconImage in playerIcon.GetComponentsInChildren<Image>())
        {
            playerIconImage.DOKill();
            var col = playerIconImage.color;
            col.a = 1.0f;
            playerIconImage.color = col;
        }

        // Waits one frame before snapping, then holds the flag for one more frame so move routines
        // see it during their next step.
        yield return null;
        handIconSlatedForMouseSnapping = true;
        playerIcon.transform.position = button.GetHandIconSelectionPosition();
        yield return null;
        handIconSlatedForMouseSnapping = false;
    }

    IEnumerator HandMoveRoutine(GameObject playerIcon, int playerIndex, UIButton button)
    {
        var config = AddressableSingletonScriptableObject<GameConfig>.Instance;

        // Duration is fixed, so near and far moves take the same time.
        float moveDuration = config.UIConfigRef.UIHandIconMoveDuration; // the time to move from one position to the next regardless if they're far or near UI elements

        Vector3 selectionPosition = button.GetHandIconSelectionPosition();
        float distance = Vector3.Distance(selectionPosition, playerIcon.transform.position);
        float timeElapsed = 0.0f;
        // Loops until the icon sits exactly on the button; the lerp recomputes the target each
        // frame so it follows a button that moves.
        while (distance > Mathf.Epsilon)
        {
            selectionPosition = button.GetHandIconSelectionPosition();
            distance = Vector3.Distance(selectionPosition, playerIcon.transform.position);

            timeElapsed += Time.unscaledDeltaTime;
            float lerpT = timeElapsed / moveDuration;

            // early out if handIconSlatedForMouseSnapping to avoid overwrite race condition
            if (handIconSlatedForMouseSnapping)
            {
                yield break;
            }

            // Lerping from the current position with a rising t eases out; t at or above 1 lands
            // on the target.
            playerIcon.transform.position = Vector3.Lerp(playerIcon.transform.position, selectionPosition, lerpT);

            // The select animation fires once t passes the buffer; the flag check keeps it from
            // firing twice.
            if (lerpT >= config.UIConfigRef.UIHandIconMoveCompletionBuffer)
            {
                if (selections[playerIndex].handIconMoving == true)
                {
                    SelectionInfo info = selections[playerIndex];
                    if (info != null)
                    {
                        info.targetBtn?.OnSelectAnimationOver();
                        info.handIconMoving = false;
                    }
                }
            }

            // Force set position once moveDuration is exceeded - avoid jitters
            if (this.controllerPanel is UIScreenController)
            {
                if (lerpT >= 1)
                {
                    playerIcon.transform.position = button.GetHandIconSelectionPosition();
                    yield break;
                }
            }

            yield return null;
        }

        // Covers moves that ended on distance before the completion buffer was reached.
        if (selections[playerIndex].handIconMoving == true)
        {
            SelectionInfo info = selections[playerIndex];
            if (info != null)
            {
                info.handIconMoving = false;
            }
        }
    }

    #endregion



    // From UIEntityListener interface - a UI Entity has its PlayerUIButtonSelection component's value field changed.
    // This means that a UI Button has taken Focus for this player (either via Mouse Input focus or the UIButton.cs ProcessNewSelected for Keyboard/gamepad selection.
    public void OnPlayerUIButtonSelection(GUIEntity entity, int playerID, UIButton button, bool isMouseInput)
    {
        // If we're also overlapping UI, we should not accept mouse interference into the ControlledUINavigationTracker
        if (Contexts.sharedInstance.gUI.isHasOverlappingNavigationTrackers && haltNavigation)
        {
            // Skipped only when trackers overlap and this one is halted, so a halted tracker still
            // follows selections otherwise.
            return;
        }

        bool spModeTicked = Contexts.sharedInstance.gUI.isSinglePlayerUIInteractionMode;
        if (spModeTicked)
        {   // ensure single player UI Interaction always uses player 1 for the controller selection target.
            playerID = 0;
        }

        // condition to show or hide icon depending if the selectable is allowed to show Hand Icon
        if (button != null && !button.handIconSelectable)
        {
            if (!isMouseInput)
            {
                ToggleHandIcon(false, playerID);
            }
            return;
        }

        // make sure hand icon was visible if the selectable is allowed to.
        int mousePlayerID = SingletonMonoBehaviour<ControllerManager>.Instance.GetKBMPlayerID(); // allows the MousePlayerID to be overriden per time based on activeControllerIndicies override MousePlayerID member
        if (spModeTicked || playerID == mousePlayerID)
        {
            if (Contexts.sharedInstance.gUI.isUIMouseInteractionMode) // something on the UI was clicked on last, so move the player icon now to the last selected elemnt
            {
                if (Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.UIIsAnimatingPanel).count == 0)
                {
                    // Map icons show the icon without snapping it onto them.
                    if (button != null && button.GetComponent<MapIcon>() == null) // ignore map icons
                    {
                        SnapPlayerHandIcon(playerID, button);
                    }
                }

                // A null button under mouse mode hides the mouse player's icon.
                ToggleMouseHandIcon(button != null);
            }
            else
            {
                // If not on the mouse input and while the panel is being animated, do not mess with the hand icon appearing during the animation time. Just let it clear the screen while the panel shows.
                if (Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.UIIsAnimatingPanel).count == 0)
                {
                    // If nothing is selected while the map panel has focus, don't show hand icon
                    bool haultHandIconMouseOnPlayer = false;
                    if (button == null && Contexts.sharedInstance.gUI.mapPanel.value.inFocus == true)
                    {
                        haultHandIconMouseOnPlayer = true;
                    }
                    if (haultHandIconMouseOnPlayer == false)
                    {
                        ToggleMouseHandIcon(true);
                    }
                }
            }
        }

        // A null button clears nothing; the last selection stays tracked.
        if (button != null)
        {
            RefreshSelection(button, playerID, isMouseInput);
        }
    }
}
