/*
 * Extends Unity's ScrollRect so that controller selection keeps the selected button in view, and
 * scrolling keeps each player's selection inside the viewport. Start hooks mouse pre-selection and
 * the tracked panel's show and hide events. Showing the panel registers this component as the
 * listener on each player's selection entity, and hiding removes it. When a player selects a
 * content child without the mouse and it sits outside the viewport, UpdateNonMouseScrollToSelected
 * tweens normalizedPosition to bring it back. When the content scrolls, OnScrollRectValueChange
 * moves any selection that left the viewport to a visible neighbour, and top and bottom masks fade
 * to hint at hidden content; IsUIButtonOutOfAdjustedContentViewport is the shared geometry test
 * for all of this.
 */
using ProjectStar.Audio;
using DG.Tweening;
using Entitas;
using UnityEngine;
using UnityEngine.EventSystems;

public class AutoScrollRect : UnityEngine.UI.ScrollRect, IPlayerUIButtonSelectionListener
{
    /// <summary>
    /// Length in seconds of the normalizedPosition tween that scrolls a controller selection into
    /// view.
    /// </summary>
    public float tweenDuration = 0.2f;
    /// <summary>
    /// Subtracted from the normalized target only when scrolling toward a selection below the view;
    /// 0 changes nothing.
    /// </summary>
    public float btmNormalizedYBuffer = 0.0f;
    public CustomUINavigationTracker tracker;

    /// <summary>
    /// Margins in the same units as the rect heights, added to the lower and upper limits in
    /// UpdateNonMouseScrollToSelected; btmYBuffer is also added to the scroll amount when scrolling
    /// up.
    /// </summary>
    public float btmYBuffer;
    public float topYBuffer;

    /// <summary>
    /// Masks fade in to hint at content hidden above (topMask) or below (btmMask); either may be
    /// left null, which turns its logic off.
    /// </summary>
    public CanvasGroup topMask;
    public CanvasGroup btmMask;

    [SerializeField]
    private bool allowMouseDrag = false;

    /// <summary>
    /// Clamped to 1..2 inside the viewport test and used only for mouse pre-selection, where values
    /// above 1 enlarge the region that counts as in view.
    /// </summary>
    [Tooltip("determines grid cell out of view bounds only affects vertical")]
    public float viewPortAdjustedVerticalLimitThreshold = 1f;

    UnityEngine.UI.ScrollRect scrollRect;
    RectTransform rectTransform;
    RectTransform contentRectTransform;
    Canvas contentCanvas;

    /// <summary>
    /// Last scroll position seen by DisplayMaskBasedOnScroll, used to tell the scroll direction.
    /// </summary>
    Vector2 oldPosition;

    /// <summary>
    /// Read by CanProcessPlayerUIButtonSelections; false stops controller selections from scrolling
    /// the view.
    /// </summary>
    bool allowScroll = true;

    #region MonoBehaviour

    protected override void Awake()
    {
        base.Awake();
        scrollRect = GetComponent<UnityEngine.UI.ScrollRect>();
        rectTransform = GetComponent<RectTransform>();
        contentRectTransform = scrollRect.content;
        // The pre-selection handler and CanProcessPlayerUIButtonSelections both read
        // contentCanvas, so the content object is expected to carry a Canvas.
        contentCanvas = contentRectTransform.GetComponent<Canvas>();

        // Registered in Awake so mask and selection updates follow every scroll, including the
        // tweened ones.
        scrollRect.onValueChanged.AddListener(OnScrollRectValueChange);

        if (topMask != null)
        {
            topMask.alpha = 0;
        }
    }

    protected override void Start()
    {
        base.Start();

        var guiContext = Contexts.sharedInstance.gUI;

        if (guiContext.hasUIButtonMouseEvents && guiContext.uIButtonMouseEvents.value != null)
        {
            // Lets the pre-selection handler switch off mouse interaction on cells outside the
            // view before a mouse selection lands.
            guiContext.uIButtonMouseEvents.value.preSelection?.AddListener(OnUIButtonMouseEventsPreSelectionHandler, false);
        }

        if (tracker != null)
        {
            // Selection listeners exist only while the tracked panel is shown: Initialize adds
            // them on show and Shutdown removes them on hide.
            tracker.controllerPanel.onPanelShow.AddListener(Initialize, false);
            tracker.controllerPanel.onPanelHide.AddListener(Shutdown, false);

        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        var guiContext = Contexts.sharedInstance.gUI;
        if (guiContext.hasUIButtonMouseEvents && guiContext.uIButtonMouseEvents.value != null)
        {
            guiContext.uIButtonMouseEvents.value.preSelection?.RemoveListener(OnUIButtonMouseEventsPreSelectionHandler);
        }

        if (tracker != null)
        {
            tracker.controllerPanel.onPanelShow.RemoveListener(Initialize);
            tracker.controllerPanel.onPanelHide.RemoveListener(Shutdown);
            // Calling Shutdown here also removes the listeners if the object is destroyed while
            // the panel is still shown.
            Shutdown();
        }
    }

    #endregion

    #region Drag Event Handlers

    public override void OnBeginDrag(PointerEventData eventData)
    {
        // With mouse drag disabled the base drag never starts, so the content cannot be dragged.
        if (allowMouseDrag == false) return;

        base.OnBeginDrag(eventData);

        // A drag ends controller-style selection: hand icons are hidden and every player's
        // selected button is deselected.
        tracker.HideHandIcons();

        var UIButtonSelections = Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.PlayerUIButtonSelection);

        foreach (GUIEntity UIButtonSelection in UIButtonSelections)
        {
            UIButton UIButton = UIButtonSelection.playerUIButtonSelection.button;

            if (UIButton != null)
            {
                UIButton.Deselect();
            }
        }
    }

    public override void OnDrag(PointerEventData eventData)
    {
        if (allowMouseDrag == false) return;

        base.OnDrag(eventData);
    }



    protected override void SetNormalizedPosition(float value, int axis)
    {
        base.SetNormalizedPosition(value, axis);

        // Reaching normalized 1, the top, hides the top mask at once and cancels any fade still
        // running on it.
        if (topMask != null && value >= 1)
        {
            topMask.DOKill();
            topMask.alpha = 0;
        }
    }

    #endregion

    #region Event Handler

    void OnScrollRectValueChange(Vector2 position)
    {
        // The bottom mask logic runs on every scroll, before the early returns below.
        DisplayMaskBasedOnScroll(position);

        // In single-player interaction mode selections are left alone and only the top mask
        // updates.
        if (Contexts.sharedInstance.gUI.isSinglePlayerUIInteractionMode)
        {
            RefreshTopMask();
            return;
        }

        //don't take scroll rect position into account when animating
        if (Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.UIIsAnimatingPanel).count > 0)
        {
            return;
        }

        foreach (var player in Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId))
        {
            int controllerId = player.playerId.value;

            GUIEntity UIButtonSelection = Contexts.sharedInstance.gUI.GetEntityWithPlayerUIButtonSelection(controllerId);

            if (UIButtonSelection == null) continue;

            UIButton UIButton = UIButtonSelection.playerUIButtonSelection.button;

            if (UIButton == null) continue;
            // Only buttons laid out directly under content can scroll out of view, so all other
            // buttons are skipped.
            if (UIButton.transform.parent != contentRectTransform.transform) continue;

            // Threshold 1 uses the real viewport bounds, so any overlap with an edge counts as out
            // of view.
            if (IsUIButtonOutOfAdjustedContentViewport(UIButton, 1f, out var outOfViewBtm, out var outOfViewTop, out float outOfViewParam))
            {
                // The old selection is cleared in the GUI context first; then a visible neighbour,
                // if one is found, gets the hand icon and the selection, otherwise the player is
                // left with no selection.
                UIButton.Deselect();
                Contexts.sharedInstance.gUI.UpdatePlayerUIButtonSelections(controllerId, null, false);

                UIButton nextUIButton = GetNextNeighourUIButton(controllerId, UIButton, outOfViewBtm, outOfViewTop);
                if (nextUIButton != null) //find vertical neighbour amongst list of game-object
                {


                    tracker.SnapPlayerHandIcon(controllerId, nextUIButton);
                    nextUIButton.Select(controllerId);
                }
            }
            else
            {
                // The button is still visible, so the hand icon is snapped to follow it as the
                // content moves.
                tracker.SnapPlayerHandIcon(controllerId, UIButton);
            }
        }

        RefreshTopMask();
    }

    /// <summary>
    /// checks for elements that are visible based on scroll rect and uses its alpha to determine mask's alpha, smoothing it out
    /// </summary>
    void RefreshTopMask()
    {
        if (topMask != null)
        {
            topMask.DOKill();

            float alpha = 0;

            // Fully hidden children report 1 and do not count; the mask shows once some child is
            // cut by the top edge with at most 90% of its height above it.
            float alphaThreshold = 0.9f;
            //check every UIButton within scrollRect and determine how far up they are. based on the lowest, assign alpha
            for (int i = 0; i < content.transform.childCount; i++)
            {
                Transform child = content.transform.GetChild(i);

                if (IsUIButtonOutOfAdjustedContentViewport(child.GetComponent<UIButton>(), 1f, out var bottom, out var top, out var outOfBoundsLerp))
                {
                    if (top)
                    {
                        if (outOfBoundsLerp <= alphaThreshold)
                        {
                            alpha = 1;
                            break;
                        }
                    }
                }
            }

            // SetUpdate(true) makes the fade ignore Time.timeScale, so it still advances when
            // timeScale is 0.
            topMask.DOFade(alpha, 0.1f).SetUpdate(true);
        }
    }

    #endregion

    void Initialize()
    {
        foreach (var player in Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId))
        {
            GUIEntity UIButtonSelection = Contexts.sharedInstance.gUI.GetEntityWithPlayerUIButtonSelection(player.playerId.value);

            if (UIButtonSelection == null) continue;

            // Registers this component on each player's selection entity; players without a
            // selection entity are skipped.
            UIButtonSelection.AddPlayerUIButtonSelectionListener(this);
        }
    }

    void Shutdown()
    {
        foreach (var player in Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId))
        {
            GUIEntity UIButtonSelection = Contexts.sharedInstance.gUI.GetEntityWithPlayerUIButtonSelection(player.playerId.value);

            if (UIButtonSelection == null) continue;

            // Entities without a listener are skipped, so a second Shutdown, on hide and then in
            // OnDestroy, does not try to remove a missing component.
            if (UIButtonSelection.hasPlayerUIButtonSelectionListener == false) continue;

            UIButtonSelection.RemovePlayerUIButtonSelectionListener(this);
        }
    }

    #region Direct Button Interaction
    /// <summary>
    /// pre-selection disables mouse interaction on grid cells that are out of the scroll rect's view
    /// shouldn't have any effect on non-mouse navigations selection
    /// </summary>
    /// <param name="UIButton"></param>
    private void OnUIButtonMouseEventsPreSelectionHandler(UIButton UIButton)
    {
        // Pre-selections are ignored while the content canvas is disabled or inactive.
        if (contentCanvas.enabled == false || contentCanvas.gameObject.activeInHierarchy == false) return;

        // Uses the configurable threshold, so with a value above 1 cells slightly outside the
        // viewport still accept the mouse; only grid cells are switched off.
        if (IsUIButtonOutOfAdjustedContentViewport(UIButton, viewPortAdjustedVerticalLimitThreshold, out var _, out var _, out var outOfViewParam))
        {
            if (UIButton.TryGetComponent<UIGridCell>(out UIGridCell gridCell))
            {
                gridCell.ToggleMouseInteractable(false);
            }
        }
    }

    bool ValidateUpdateNonMouseScrollToSelected(int playerID, GameObject selected)
    {
        if (selected == null) return false;

        UIButton UIButton = null;
        if (selected.TryGetComponent<UIButton>(out UIButton))
        {
            //cannot have mouse interacted buttons (should be deselected by now)
            if (UIButton.buttonState.HasFlag(UIButton.ButtonState.InteractedByMouse)) return false;
        }

        //must be a child of scroll rect content
        if (selected.transform.parent != contentRectTransform.transform) return false;


        // Only selections that are at least partly outside the viewport need a scroll.
        if (!IsUIButtonOutOfAdjustedContentViewport(UIButton, 1f, out var _, out var _, out var outOfViewParam))
        {
            return false;
        }

        return true;
    }

    private void UpdateNonMouseScrollToSelected(int playerID, GameObject selected)
    {
        if (!ValidateUpdateNonMouseScrollToSelected(playerID, selected))
        {
            return;
        }
        //check where the game object is in the current scroll rect viewport (top, bottom, or out-of-bounds), scroll that object
        //into view
        var selectedRectTransform = selected.GetComponent<RectTransform>();

        // rectTransform is this scroll rect's own transform; offset is the difference of the two
        // local positions.
        Vector3 offset = rectTransform.localPosition - selectedRectTransform.localPosition;

        float contentHeight = contentRectTransform.rect.height;
        float viewPortHeight = rectTransform.rect.height;

        // Scrollable range. For example, content 1000 high and viewport 400 high give 600.
        float scrollHeightRelatavieToContent = contentHeight - viewPortHeight;

        float offsetFromBtm = contentRectTransform.rect.height - offset.y;

        // Turns normalized y into a distance within that range: normalized 0.5 with a range of 600
        // gives 300.
        float scrollPosY = scrollRect.normalizedPosition.y * scrollHeightRelatavieToContent;

        // These are the upper and lower limits for offsetFromBtm. With scrollPosY 300, a selection
        // 100 high and zero buffers, top = 300 - 50 + 400 = 650 and bottom = 300 + 50 = 350.
        float topScrollRaw = scrollPosY - selectedRectTransform.rect.height / 2f + rectTransform.rect.height + topYBuffer;
        float btmScrollRaw = scrollPosY + selectedRectTransform.rect.height / 2f + btmYBuffer;

        // Above the upper limit, the view scrolls up by the excess. With offsetFromBtm 700 the
        // excess is 50, giving (300 + 50) / 600 ≈ 0.583.
        if (offsetFromBtm > topScrollRaw)
        {
            float add = offsetFromBtm - topScrollRaw;

            float scrollResult = (scrollPosY + add + btmYBuffer) / scrollHeightRelatavieToContent;

            // A scroll tween already running for this rect wins, and the new request is dropped
            // rather than restarting it.
            if (DOTween.IsTweening(scrollRect.GetInstanceID(), false)) return;

            DOTween.Kill(scrollRect.GetInstanceID(), false);

            // Tweens normalizedPosition with x fixed at 0, uses the rect's instance id as the
            // tween id, and ignores timeScale.
            DOTween.To(() => scrollRect.normalizedPosition,
                x => scrollRect.normalizedPosition = x,
                new Vector2(0, scrollResult), tweenDuration).SetId(scrollRect.GetInstanceID()).SetUpdate(true);
        }
        else if (offsetFromBtm < btmScrollRaw)
        {
            // Below the lower limit subtract is negative, so the target moves toward 0. With
            // offsetFromBtm 300 it is -50, giving (300 - 50) / 600 ≈ 0.417 before
            // btmNormalizedYBuffer is taken off.
            float subtract = offsetFromBtm - btmScrollRaw;

            float scrollResult = (scrollPosY + subtract) / scrollHeightRelatavieToContent;
            scrollResult -= btmNormalizedYBuffer;

            if (DOTween.IsTweening(scrollRect.GetInstanceID(), false)) return;

            DOTween.Kill(scrollRect.GetInstanceID(), false);

            DOTween.To(() => scrollRect.normalizedPosition,
                x => scrollRect.normalizedPosition = x,
                new Vector2(0, scrollResult), tweenDuration).SetId(scrollRect.GetInstanceID()).SetUpdate(true);
        }
    }



    private UIButton GetNextNeighourUIButton(int playerID, UIButton prevUIButton, bool outOfViewBtm, bool outOfViewTop)
    {
        UIButton nextUIButton = null;

        // Grid cells search by grid coordinates; all other buttons search by sibling order.
        if (prevUIButton is UIGridCell)
        {
            nextUIButton = FindNearestGridCellVerticalNeighbourInAdjustedContentViewport(prevUIButton as UIGridCell, 1f);
        }
        else
        {
            nextUIButton = FindNearestVerticalNeighbourInAdjustedContentViewport(prevUIButton, 1f, outOfViewBtm, outOfViewTop);
        }

        return nextUIButton;
    }

     UIButton FindNearestVerticalNeighbourInAdjustedContentViewport(UIButton UIButton, float viewportThreshold, bool outOfViewBtm, bool outOfViewTop)
    {
        UIButton neighborUIButton = null;

        int currIndex = UIButton.transform.GetSiblingIndex();

        int indexOffset = 0;
        // Out of view at the bottom steps to the previous sibling and out of view at the top to
        // the next; with neither flag set the index stays the same.
        if (outOfViewBtm)
        {
            indexOffset = -1;
        }
        else if (outOfViewTop)
        {
            indexOffset = 1;
        }

        int targetIndex = currIndex + indexOffset;

        // Only indices 0 through childCount - 2 are accepted; any other target returns null.
        if (targetIndex >= 0 && targetIndex < content.transform.childCount - 1)
        {
            neighborUIButton = content.transform.GetChild(targetIndex).GetComponent<UIButton>();
            IsUIButtonOutOfAdjustedContentViewport(neighborUIButton, viewportThreshold, out var _, out var _, out var _);

            return neighborUIButton;
        }

        return neighborUIButton;
    }

    UIButton FindNearestGridCellVerticalNeighbourInAdjustedContentViewport(UIGridCell targetGridCell, float viewportThreshold)
    {
        UIGridCell outNeighborUIButton = null;

        //because same number of rows/grid cells go in and outside of viewport
        //use column index for neighbors
        int smallestColumnAwayFromTarget = content.transform.childCount;
        // Among cells with the same rowCol.y that lie inside the viewport, this keeps the one with
        // the smallest rowCol.x distance; ties keep the first found, and null is returned when
        // none is visible.
        foreach (UIGridCell potentialNeighbour in content.GetComponentsInChildren<UIGridCell>())
        {
            if (potentialNeighbour.rowCol.y == targetGridCell.rowCol.y)
            {
                if (IsUIButtonOutOfAdjustedContentViewport(potentialNeighbour, viewportThreshold, out var _, out var _, out var _)) continue;

                int dif = Mathf.Abs(potentialNeighbour.rowCol.x - targetGridCell.rowCol.x);
                if (dif < smallestColumnAwayFromTarget)
                {
                    smallestColumnAwayFromTarget = dif;
                    outNeighborUIButton = potentialNeighbour;
                }
            }
        }

        return outNeighborUIButton;
    }

    /// <summary>
    /// remap the viewport to smaller or larger
    /// </summary>
    /// <param name="UIButton"></param>
    /// <param name="viewportAdjustedLimitThreshold"></param>
    bool IsUIButtonOutOfAdjustedContentViewport(UIButton UIButton, float viewportAdjustedLimitThreshold, out bool outOfViewBtm, out bool outOfViewTop, out float outOfViewParam)
    {
        outOfViewBtm = false;
        outOfViewTop = false;
        outOfViewParam = 0;

        var corners = new Vector3[4];
        // GetWorldCorners fills bottom-left, top-left, top-right and bottom-right, so corners[0]
        // and corners[1] give the viewport's bottom and top y in world space.
        viewport.GetWorldCorners(corners);

        Vector3 bottomLeft = corners[0];
        Vector3 topLeft = corners[1];

        float viewportBottom = bottomLeft.y;
        float viewportTop = topLeft.y;

        // The clamped threshold t grows the viewport by (t - 1) × height at each end. For bounds
        // 0..100 and t = 1.5, the bottom becomes -50 and the top 150; t = 1 keeps the bounds.
        float clampedViewPortLimitThresh = Mathf.Clamp(viewportAdjustedLimitThreshold, 1, 2);
        float viewportHeight = viewportTop - viewportBottom;
        viewportHeight *= clampedViewPortLimitThresh;
        float originalBottom = viewportBottom;

        viewportBottom = viewportTop - viewportHeight;
        viewportTop = originalBottom + viewportHeight;

        var uiButtonCorners = new Vector3[4];
        UIButton.GetComponent<RectTransform>().GetWorldCorners(uiButtonCorners);

        // corners[0] is the button's bottom-left and corners[2] its top-right, so these y values
        // are its lower and upper edges.
        Vector3 uiButtonTopLeft = uiButtonCorners[0];
        Vector3 uiButtonBotRight = uiButtonCorners[2];

        // If the lower edge is above the viewport top, the button is fully above and param is 1.
        if (uiButtonTopLeft.y > viewportTop) // completely out of view, beyond screen-viewport's top
        {
            outOfViewTop = true;
            outOfViewParam = 1f;
        }
        else if (uiButtonBotRight.y < viewportBottom) // completely out of view, beyond screen-viewport's bottom
        {
            outOfViewBtm = true;
            outOfViewParam = 1f;
        }
        else if (uiButtonBotRight.y < viewportTop && uiButtonTopLeft.y > viewportBottom)  //completely within screen-viewport
        {
            outOfViewParam = 0;
        }
        else
        {
            // The button straddles an edge, so param is the fraction of its height beyond it: a
            // button 40 high with 10 above the top gives 0.25. Edges that exactly touch give 0 and
            // count as in view.
            float uiButtonHeight = uiButtonBotRight.y - uiButtonTopLeft.y;

            float outOfBoundsDifLower = uiButtonBotRight.y - viewportTop;
            float outOfBoundsDifUpper = viewportBottom - uiButtonTopLeft.y;

            if (outOfBoundsDifLower > 0)
            {
                outOfViewTop = true;
                outOfViewParam = (outOfBoundsDifLower / uiButtonHeight);
            }
            else if (outOfBoundsDifUpper > 0)
            {
                outOfViewBtm = true;
                outOfViewParam = (outOfBoundsDifUpper / uiButtonHeight);
            }
        }

        // True for any partial or full overflow; the flags tell which edge was crossed.
        return outOfViewParam > 0;
    }

    #endregion

    #region Button-Interactions

    public void OnPlayerUIButtonSelection(GUIEntity entity, int playerID, UIButton button, bool isMouseInput)
    {
        // Mouse selections and null buttons never scroll the view.
        if (!isMouseInput && button != null)
        {
            if (CanProcessPlayerUIButtonSelections())
            {
                UpdateNonMouseScrollToSelected(playerID, button.gameObject);
            }
        }
    }
    #endregion

    void DisplayMaskBasedOnScroll(Vector2 newPosition)
    {
        if (btmMask == null) return;

        // Direction comes from the change since the last call; normalized y is 1 at the top and 0
        // at the bottom.
        Vector2 delta = newPosition - oldPosition;
        oldPosition = newPosition;

        // Moving down or not at all while within 0.025 of the bottom fades the bottom mask out;
        // moving up while above 0.025 fades it in.
        if (delta.y <= 0)
        {
            if (scrollRect.verticalNormalizedPosition <= 0.025f)
            {
                btmMask.DOKill();
                btmMask.DOFade(0, 0.1f);
            }
        }
        else
        {
            if (scrollRect.verticalNormalizedPosition > 0.025f)
            {
                btmMask.DOKill();
                btmMask.DOFade(1, 0.1f);
            }
        }
    }

    bool CanProcessPlayerUIButtonSelections()
    {
        // Selections are processed only while the content canvas is enabled and active and
        // scrolling is allowed.
        if (contentCanvas.enabled == false || contentCanvas.gameObject.activeInHierarchy == false) return false;

        if (allowScroll == false) return false;

        return true;
    }
}
