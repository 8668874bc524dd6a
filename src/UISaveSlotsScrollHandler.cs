/*
 * Runs a horizontal carousel of save slot renders that behaves like an endless ring. The
 * contentElements list is kept in on-screen left-to-right order, and the visible window lies
 * between two edge indices. Moving the selection onto an edge slides every element by one slot
 * width, then wraps the far element round to the other end. Scroll and ScrollToSelected take one
 * step, while ScrollToSelectedContinuous chains single steps in a coroutine and waits on each
 * tween. Every step goes through ScrollHelper, which uses isScrolling as a lock so that a new step
 * is ignored while a row shift is still running. Selection looks are DOTween fades and scales
 * keyed by each element's instance ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Gardaro;
using Sigtrap.Relays;

public class UISaveSlotsScrollHandler : MonoBehaviour
{
    /// <summary>
    /// Maps how long the scroll input has been held, divided by maxHeldDuration, to a factor that
    /// raises the step speed; see ScrollHelper.
    /// </summary>
    public AnimationCurve scrollHoldIncrementSpeedCurve;
    public HorizontalLayoutGroup layoutGroup;
    /// <summary>
    /// Both edge indices are overwritten in Awake to 1 and Count - 2. A target at or beyond either
    /// edge makes the whole row shift instead of only moving the highlight.
    /// </summary>
    public int shiftEdgeLeftIndex;
    public int shiftEdgeRightIndex;
    [Header(" [ Movement Details ] ")]
    public float maxHeldDuration = 4.0f;
    /// <summary>
    /// Sequence time scale reached when the curve yields 1; the lowest speed is 1.
    /// </summary>
    public float maxScrollAnimTimeScaleModifier = 2.5f;
    public float scrollDuration = 0.5f;
    public float tweenDuration = 0.2f;
    /// <summary>
    /// Extra multiplier on the step's time scale. Each single-step call resets it to 1, and
    /// continuous scrolling sets it to 3.
    /// </summary>
    private float timeScaleModifier = 1.0f;
    private float shiftWidth;
    /// <summary>
    /// Dispatched before any tween runs, with true when the step will shift the whole row and false
    /// when only the highlight moves.
    /// </summary>
    public Relay<bool> onScrollAnimPreStartCallback = new Relay<bool>();

    [Header(" [ Selection Feedback Details ] ")]
    public UIElementSelectionInfo selectionInfo;
    public UIElementSelectionInfo nonSelectionInfo;
    public int selectedElementIndex;
    /// <summary>
    /// The three indices centred on this one are the only elements left clickable after a refresh
    /// or a scroll.
    /// </summary>
    public int middleElementIndex;

    [Header(" [ Content Details ] ")]
    public List<UISaveSlotRender> contentElements;
    /// <summary>
    /// Only the first and last entries are read, as the positions where a wrapped element is placed
    /// at the left or right end.
    /// </summary>
    public Vector2[] elementsPositionTable;

    [Header(" [ Other Details ] ")]
    public RectTransform contentElementsRoot;
    public CanvasGroup contentCanvasGroup;

    public UISaveSlotRender SelectedElement { get { return contentElements[selectedElementIndex]; } }
    /// <summary>
    /// The visible window sits just inside the edges. With 7 elements the edges are 1 and 5, so the
    /// visible elements are indices 2 to 4.
    /// </summary>
    public UISaveSlotRender RightMostVisibleElement { get { return contentElements[shiftEdgeRightIndex-1]; } }
    public UISaveSlotRender LeftMostVisibleElement { get { return contentElements[shiftEdgeLeftIndex+1]; } }

    [SerializeField] RectTransform contentElementInstance;
    /// <summary>
    /// Lock held while a row shift runs; it is cleared in the sequence's completion callback.
    /// </summary>
    public bool isScrolling;

    void Awake()
    {
        // One shift moves each element by the first element's width plus the layout spacing, e.g.
        // 300 + 20 = 320.
        shiftWidth = contentElements[0].GetComponent< RectTransform >().sizeDelta.x + layoutGroup.spacing;
        middleElementIndex = contentElements.Count / 2;
        shiftEdgeLeftIndex = 1;
        shiftEdgeRightIndex = contentElements.Count - 2;
    }

    public void Init(int currSelectedSaveSlotIndex)
    {
        // Selection starts one slot left of the middle, e.g. index 2 of 7.
        selectedElementIndex = middleElementIndex - 1;
        RefreshAllElementsDisplayStatus(selectedElementIndex);
    }

    /// <summary>
    /// Gives the chosen index the selected look and every other element the non-selected look,
    /// walking outwards to both ends of the list.
    /// </summary>
    private void RefreshAllElementsDisplayStatus(int currElementSelectedIndex)
    {
        RefreshElementDisplayStatus(currElementSelectedIndex, true);

        int count = 1;
        for (int i = currElementSelectedIndex - 1; i >= 0; i--)
        {
            RefreshElementDisplayStatus(i, false);
            count++;
        }

        count = 1;
        for (int i = currElementSelectedIndex + 1; i < contentElements.Count; i++)
        {
            RefreshElementDisplayStatus(i, false);
            count++;
        }

        // This must run last, because each RefreshElementDisplayStatus call turns raycasts off on
        // its element; this loop reopens only the middle three.
        for (int i = middleElementIndex - 1; i <= middleElementIndex + 1; i++)
        {
            contentElements[i].canvasGroup.blocksRaycasts = true;
        }
    }

    /// <summary>
    /// Builds a 0.25 s fade and scale towards selectionInfo or nonSelectionInfo and returns it, so
    /// callers can join it into a larger sequence. An inactive element still gets its raycasts
    /// disabled, but the method returns null.
    /// </summary>
    public Tween RefreshElementDisplayStatus(int elementIndex, bool isSelected)
    {
        UISaveSlotRender contentElement = contentElements[elementIndex];
        contentElement.canvasGroup.blocksRaycasts = false;

        // NOTE: This IF here is due to when we're switching language due to the localized text having to load that's
        // why there's a timing issue where the game object will not be enabled.
        if (contentElement.gameObject.activeSelf)
        {
            // Killing by the same ID that the new sequence receives stops any earlier look tween
            // on this element, so a quick reselect cannot end with stale alpha or scale.
            DOTween.Kill(contentElement.GetInstanceID());

            var sequence = DOTween.Sequence().SetId(contentElement.GetInstanceID());
            sequence.Join(contentElement.canvasGroup.DOFade(isSelected ? selectionInfo.alpha : nonSelectionInfo.alpha, 0.25f));
            sequence.Join(contentElement.GetComponent< RectTransform >().DOScale(isSelected ? selectionInfo.scale : nonSelectionInfo.scale, 0.25f));
            return sequence;
        }
        else return null;
    }

    /// <summary>
    /// dir is subtracted, so dir 1 moves the selection to the lower (left) index and -1 to the
    /// higher one. For example, with selected 2 and dir 1 the target is 1, which on a 7-element row
    /// is the left edge and triggers a shift.
    /// </summary>
    public void Scroll(int dir, bool scrollInputHeld, float heldDuration, bool forceScroll, Action<bool> animCompleted = null)
    {
        timeScaleModifier = 1.0f;
        int nextElementIndex = selectedElementIndex - dir;
        ScrollHelper(nextElementIndex, scrollInputHeld, dir, heldDuration, forceScroll, animCompleted);
    }

    public void ScrollToSelected(int newSelectedIndex, Action<bool> animCompleted = null)
    {
        timeScaleModifier = 1.0f;
        // Same sign rule as Scroll: a target left of the current selection gives dir 1.
        var dir = newSelectedIndex - selectedElementIndex < 0 ? 1 : -1;
        ScrollHelper(newSelectedIndex, false, dir, 0f, false, animCompleted);
    }

    public void ScrollToSelectedContinuous(int newSelectedIndex, int dir, Action<bool> animCompleted = null, Action scrollCompleted = null)
    {
        timeScaleModifier = 3.0f;
        StartCoroutine(ScrollHelperContinuous(newSelectedIndex, dir, animCompleted, scrollCompleted));
    }

    private IEnumerator ScrollHelperContinuous(int nextSelectedIndex, int dir, Action<bool> animCompleted = null, Action scrollCompleted = null)
    {
        // If a step is already running, the coroutine ends without calling either callback.
        if (!isScrolling)
        {
            // For dir 1 this is the leftmost visible index, and for -1 the rightmost. scrollDiff
            // counts the one-slot shifts needed to bring the target there, e.g. 7 elements, dir 1
            // and target 0 give |2 - 0| = 2 shifts.
            var betweenEdgeFirstPlace = dir > 0 ? shiftEdgeLeftIndex + 1 : shiftEdgeRightIndex - 1;
            var scrollDiff = Mathf.Abs(betweenEdgeFirstPlace - nextSelectedIndex);
            var needsExtraScroll = nextSelectedIndex <= shiftEdgeLeftIndex || nextSelectedIndex >= shiftEdgeRightIndex;
            var internalNextIndex = dir > 0 ? shiftEdgeLeftIndex : shiftEdgeRightIndex;

            if (needsExtraScroll)
            {
                // Selection is parked on that visible end, and every step aims at the edge index,
                // so ScrollHelper always shifts the row.
                selectedElementIndex = betweenEdgeFirstPlace;
                var loopCount = scrollDiff;
                while (scrollDiff > 0)
                {
                    // forceScroll stays true for every step but the last (loopCount 2, 1, then 0
                    // for three steps), so only the final step highlights the target. Passing the
                    // maximum held duration gives the fastest curve speed.
                    var t = ScrollHelper(internalNextIndex, false, dir, maxHeldDuration, --loopCount > 0, animCompleted);
                    t.Play();
                    // The wait is needed because ScrollHelper returns null while the previous step
                    // still holds isScrolling.
                    yield return t.WaitForCompletion();
                    scrollDiff--;
                }
            }
            else
            {
                // The target is already visible, so only the highlight moves and the row does not
                // shift.
                selectedElementIndex = nextSelectedIndex;
                RefreshElementDisplayStatus(nextSelectedIndex, true).OnComplete(() => animCompleted?.Invoke(isScrolling));
            }

            scrollCompleted?.Invoke();
        }
    }

    /// <summary>
    /// Performs one step: deselects the current element, shifts the row by one slot if needed, and
    /// selects the target unless forceScroll is set. On completion it wraps the far element and
    /// reopens the middle three for clicks. It returns null and does nothing while another shift is
    /// running.
    /// </summary>
    private Tween ScrollHelper(int nextSelectedIndex, bool scrollInputHeld, int dir, float heldDuration, bool forceScroll, Action<bool> animCompleted = null)
    {
        if (isScrolling) return null;
        // Held input plays the held-select sound on every repeated step.
        if (scrollInputHeld) Contexts.sharedInstance.audio.PlaySound(AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.uiButtonSelectHeld);

        var sequence = DOTween.Sequence();

        var lerpNorm = heldDuration / maxHeldDuration;
        var evalFactor = scrollHoldIncrementSpeedCurve.Evaluate(lerpNorm);
        var lowestAnimSpeedModifier = 1.0f;
        var animSpeedModifierRange = maxScrollAnimTimeScaleModifier - lowestAnimSpeedModifier;
        // Speed runs from 1 up to maxScrollAnimTimeScaleModifier. For example, holding 2 s of 4
        // gives 0.5; if the curve returns 0.4, the speed is 1 + 0.4 × 1.5 = 1.6, which is then
        // multiplied by timeScaleModifier.
        var lerpedSpeed = evalFactor * animSpeedModifierRange + lowestAnimSpeedModifier;

        sequence.timeScale = lerpedSpeed * timeScaleModifier;
        // forceScroll makes the row shift even when the target is inside the visible window.
        isScrolling = forceScroll || nextSelectedIndex <= shiftEdgeLeftIndex || nextSelectedIndex >= shiftEdgeRightIndex;

        onScrollAnimPreStartCallback?.Dispatch(isScrolling);

        if (isScrolling)
        {
            for (int i = 0; i < contentElements.Count; i++)
            {
                var item = contentElements[i];
                var itemRectTransform = item.GetComponent< RectTransform >();
                // dir 1 slides everything right to reveal the left end, and -1 slides everything
                // left.
                var toPos = itemRectTransform.anchoredPosition + dir * new Vector2(shiftWidth, 0);

                // Killing this transform's tweens first stops an unfinished move from fighting the
                // new target position. Raycasts stay off until the sequence completes.
                itemRectTransform.DOKill();
                sequence.Join(itemRectTransform.DOScale(1.0f, 0.25f));
                sequence.Join(itemRectTransform.DOAnchorPos(toPos, scrollDuration));
                item.canvasGroup.blocksRaycasts = false;
            }
        }

        sequence.Join(RefreshElementDisplayStatus(selectedElementIndex, false));

        if (!forceScroll)
        {
            sequence.Join(RefreshElementDisplayStatus(nextSelectedIndex, true));
            // After a shift, ResetScrollEdgeBuffers rotates the list by one, so the target's index
            // moves by dir. For example, target 1 with dir 1 ends up at index 2.
            selectedElementIndex = isScrolling ? nextSelectedIndex + dir : nextSelectedIndex;
        }

        sequence.OnComplete(() =>
        {
            // The wrap runs before the callback, so listeners already see the rotated list. The
            // callback gets true when the row shifted, and the flag is cleared only after it.
            if (isScrolling) ResetScrollEdgeBuffers(dir);
            animCompleted?.Invoke(isScrolling);
            isScrolling = false;
            for (int i = middleElementIndex - 1; i <= middleElementIndex + 1; i++)
            {
                contentElements[i].canvasGroup.blocksRaycasts = true;
            }
        });

        return sequence;
    }

    /// <summary>
    /// Keeps list order in step with the screen after a shift. The element that slid past one end
    /// is moved to the other end's position from elementsPositionTable and to that end of the list,
    /// then given the non-selected look.
    /// </summary>
    private void ResetScrollEdgeBuffers(int dir)
    {
        if (dir < 0) // Right to Left Dir
        {
            var leftMost = contentElements[0];
            leftMost.GetComponent< RectTransform >().anchoredPosition = elementsPositionTable[elementsPositionTable.Length - 1];
            contentElements.RemoveAt(0);
            contentElements.Add(leftMost);
            RefreshElementDisplayStatus(contentElements.Count - 1, false);
        }
        else // Left To Right
        {
            var rightMost = contentElements[contentElements.Count - 1];
            rightMost.GetComponent< RectTransform >().anchoredPosition = elementsPositionTable[0];
            contentElements.RemoveAt(contentElements.Count - 1);
            contentElements.Insert(0, rightMost);
            RefreshElementDisplayStatus(0, false);
        }
    }

    public void Shutdown()
    {
        // Ends a continuous scroll between steps; a step tween already running still finishes,
        // since DOTween runs independently of the coroutine.
        StopAllCoroutines();
    }
}
