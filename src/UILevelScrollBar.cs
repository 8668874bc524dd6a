/*
 * Shows a horizontal strip of level numbers centred on one selected level and animates it one step
 * left or right. Init records each element's layout slot, works out the step width, fills the
 * texts and disables the layout group so tweens can move elements freely. A scroll tweens every
 * element by one step and enlarges the new centre element. When the tween finishes, the element
 * pushed past one edge moves to the empty slot at the other edge, and the list is reordered to
 * match before the texts are refreshed for the new level. While a sequence plays, isScrolling
 * rejects further scrolls. Held input speeds the sequence up through a curve.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UILevelScrollBar : MonoBehaviour
{
    [Tooltip("any held duration longer than this will evaluate the shortest/max value from the scrollHoldIncrementSpeedCurve")]
    public float maxHeldDuration = 4.0f;
    public float maxScrollAnimTimeScaleModifier = 2.5f;
    public float scrollDuration = 0.5f;
    public float fadeOutAlpha = 0.25f;
    public AnimationCurve scrollHoldIncrementSpeedCurve;
    public float currSelectedTextScale = 1.4f;
    public List<TextMeshProUGUI> contentElements = new List<TextMeshProUGUI>();
    public GameObject contentRoot;
    public HorizontalLayoutGroup layoutGroup;

    /// <summary>
    /// Holds the slot positions recorded in Init; index i is where list entry i sits at rest.
    /// ResetScrollEdgeBuffers uses the end slots to wrap elements around.
    /// </summary>
    Vector2[] contentPosTable;
    bool isScrolling;
    int minDisplayLevel;
    int maxDisplayLevel;
    int maxCappedDisplayLevel;
    float shiftWidth;
    /// <summary>
    /// This must run before any scroll, and it needs at least one content element because the step
    /// width is read from element 0.
    /// </summary>
    public void Init(int minDisplayLevelValue, int previewLevel, int maxCappedDisplayLevelValue, int maxTraversableLevel)
    {
        minDisplayLevel = minDisplayLevelValue;
        // Levels above maxDisplayLevel are hidden. Levels above maxCappedDisplayLevel that are
        // still within it are shown faded.
        maxDisplayLevel = maxTraversableLevel; // display level can be higher than currentMaxLevel
        maxCappedDisplayLevel = maxCappedDisplayLevelValue; // cap how high we can show visually

        contentPosTable = new Vector2[contentElements.Count];
        for (int i = 0; i < contentElements.Count; i++)
        {
            contentPosTable[i] = contentElements[i].GetComponent<RectTransform>().anchoredPosition;
        }

        // Example: an element 80 wide with spacing 20 gives a step of 100.
        shiftWidth = contentElements[0].GetComponent<RectTransform>().sizeDelta.x + layoutGroup.spacing;

        RefreshContent(previewLevel);
        // The layout group is turned off only after the positions are captured, so it cannot
        // override the tweened positions.
        layoutGroup.enabled = false;
    }

    public void ScrollLeft(bool scrollInputHeld, int currLevel, float heldDuration, Action animCompleted = null)
    {
        // Moving by a negative step pulls the right-hand neighbour, currLevel + 1, into the
        // centre.
        ScrollHelper(scrollInputHeld, -1, currLevel, currLevel + 1, heldDuration, animCompleted);
    }

    public void ScrollRight(bool scrollInputHeld, int currLevel, float heldDuration, Action animCompleted = null)
    {
        ScrollHelper(scrollInputHeld, 1, currLevel, currLevel - 1, heldDuration, animCompleted);
    }

    void ScrollHelper(bool scrollInputHeld, int dir, int currLevel, int newLevel, float heldDuration, Action animCompleted = null)
    {
        // A call made mid-scroll is dropped entirely, and its animCompleted callback never runs.
        if (isScrolling) return;

        if (scrollInputHeld)
        {
            Contexts.sharedInstance.audio.PlaySound(AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.uiButtonSelectHeld);
        }

        // Refreshing with currLevel first restores the correct texts and the centre scale before
        // anything moves.
        RefreshContent(currLevel);
        isScrolling = true;

        Sequence contentSeq = DOTween.Sequence();

        #region duration scale
        var denom = heldDuration / maxHeldDuration;
        var timeScaleDur = scrollHoldIncrementSpeedCurve.Evaluate(denom);
        var normalScale = 1f;
        var timeScaleExtension = maxScrollAnimTimeScaleModifier - normalScale;

        // Example: holding for 2 of a maximum 4 seconds evaluates the curve at 0.5. If the curve
        // returns 0.5 and the modifier is 2.5, the speed is 0.5 × 1.5 + 1 = 1.75.
        var animTimeScaleVal = (timeScaleDur * timeScaleExtension) + (normalScale);
        contentSeq.timeScale = animTimeScaleVal;
        #endregion

        for (int i = 0; i < contentElements.Count; i++)
        {
            var rt = contentElements[i].GetComponent<RectTransform>();
            var pos = rt.anchoredPosition + (dir * new Vector2(shiftWidth, 0f));

            rt.DOKill();
            contentSeq.Join(rt.DOScale(1f, 0.25f));
            contentSeq.Join(rt.DOAnchorPos(pos, scrollDuration));
        }


        int middleIndex = GetMiddleIndex();
        // Example: with 5 elements the middle index is 2, so dir −1 enlarges element 3, the one
        // arriving in the centre.
        var newSelectedEntry = contentElements[middleIndex - dir];
        contentSeq.Join(newSelectedEntry.GetComponent<RectTransform>().DOScale(currSelectedTextScale, 0.25f).SetDelay(0.1f));
        contentSeq.OnComplete(
            () =>
            {
                // The list is rotated before RefreshContent so that the middle index again names
                // the element now in the centre.
                ResetScrollEdgeBuffers(dir);
                RefreshContent(newLevel);
                isScrolling = false;
                animCompleted?.Invoke();
            });
    }

    public void Shutdown()
    {
        StopAllCoroutines();
    }

    // The entry that is outside the scroll bar in this instance should be moved
    // to its respective edge for correct order of display
    // in preperation for next cycle of scrolling.
    void ResetScrollEdgeBuffers(int dir)
    {
        // After a left scroll, the first element sits one step beyond slot 0. It goes to the last
        // slot and the end of the list, so index i matches slot i again.
        if (dir < 0)
        {
            TextMeshProUGUI firstEntry = contentElements[0];
            firstEntry.GetComponent<RectTransform>().anchoredPosition = contentPosTable[contentPosTable.Length - 1];

            contentElements.RemoveAt(0);
            contentElements.Add(firstEntry);
        }
        else
        {
            TextMeshProUGUI lastEntry = contentElements[contentElements.Count - 1];
            lastEntry.GetComponent<RectTransform>().anchoredPosition = contentPosTable[0];

            contentElements.RemoveAt(contentElements.Count - 1);
            contentElements.Insert(0, lastEntry);
        }
    }

    int GetMiddleIndex()
    {
        // Example: 5 elements give 2, and 4 elements also give 2, one to the right of centre.
        return (int)(contentElements.Count / 2f);
    }


    void RefreshContent(int currLevel)
    {
        int middleIndex = GetMiddleIndex();
        PopulateLevelDisplayElementContentHelper(currLevel, middleIndex);

        int dispDelta = 1;
        // Elements to the left show lower levels and elements to the right show higher ones.
        // Example: level 7 across 5 elements reads 5, 6, 7, 8, 9.
        for (int i = middleIndex - 1; i >= 0; i--)
        {
            PopulateLevelDisplayElementContentHelper(currLevel - dispDelta, i);
            dispDelta++;
        }

        dispDelta = 1;
        for (int i = middleIndex + 1; i < contentElements.Count; i++)
        {
            PopulateLevelDisplayElementContentHelper(currLevel + dispDelta, i);
            dispDelta++;
        }

        // curr selected should always have different text scale...
        contentElements[middleIndex].GetComponent<RectTransform>().localScale = new Vector3(currSelectedTextScale, currSelectedTextScale, currSelectedTextScale);
    }

    void PopulateLevelDisplayElementContentHelper(int displayContent, int index)
    {
        var element = contentElements[index];
        element.gameObject.SetActive(true);

        // color falloff
        element.alpha = (displayContent <= minDisplayLevel || displayContent > maxCappedDisplayLevel) ? fadeOutAlpha : 1f;
        element.text = displayContent.ToString();

        // The text is still written before the element is hidden, so a later refresh only has to
        // reactivate it.
        if (displayContent > maxDisplayLevel)
        {
            element.gameObject.SetActive(false);
        }
    }
}
