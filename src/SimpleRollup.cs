/*
 * Animates a number changing as a vertical roll. Reset writes both texts and puts the new value
 * one root height above and the current value at zero. Play then slides the new value down to zero
 * and the current value down by one height. When that finishes, it plays an optional chime,
 * punches the scale and tints the text. The tweens use SetUpdate(true), so most of them ignore
 * Time.timeScale. isPlaying stays true from Play until the punch completes.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using System;

public class SimpleRollup : MonoBehaviour
{
    public float punchScale = 0.4f;
    public float punchScaleDuration = 0.6f;
    public float fontSizeMultiplierScale = 1.2f;
    public TextMeshProUGUI newValueText;
    public TextMeshProUGUI currValueText;
    public TextMeshProUGUI rootTextSizeAdjustHolder;
    [Header("[ Optional ]")]
    public TextMeshProUGUI levelHeader;
    public float preStartDelay;
    public float rollupDuration;
    public GameObject punchScaleTarget;
    public Color levelupTextColor;
    public Color decreaseLevelTextColor;
    public SoundData rollupCompletedChimeSfx;
    public bool showMathSymbol;
    public bool showPercent;
    public int minValue = 1;
    public float translationScaler = 1;

    /// <summary>
    /// Cleared only in the punch's completion callback, so it stays true if that tween is killed
    /// before it finishes.
    /// </summary>
    public bool isPlaying { get; private set; }
    /// <summary>
    /// Captured once in Awake and restored by every Reset, which undoes the tint applied at the end
    /// of Play.
    /// </summary>
    private Color preLevelupTextColor;
    private RectTransform newValueTransform;
    private RectTransform currValueTransform;

    private void Awake()
    {
        newValueTransform = newValueText.GetComponent<RectTransform>();
        currValueTransform = currValueText.GetComponent<RectTransform>();

        if (levelHeader != null)
        {
            preLevelupTextColor = levelHeader.color;
        }
        else
        {
            preLevelupTextColor = newValueText.color;
        }
    }

    private void OnEnable()
    {
        // Resetting to (0,0) takes the currValue == 0 branch, so the resting layout shows the new
        // value in place.
        Reset(0,0);
    }

    public void Reset(int newValue, int currValue)
    {
        // translationScaler scales the roll distance. For example, a height of 50 with a scaler of
        // 1 starts the new value at y = 50.
        Vector2 rootSize = GetComponent<RectTransform>().sizeDelta * translationScaler;

        if (newValueTransform != null)
        {
            newValueTransform.anchoredPosition = new Vector2(0, rootSize.y);
            newValueTransform.localScale = new Vector3(1,1,1);
        }
        if (currValueTransform != null)
        {
            currValueTransform.anchoredPosition = new Vector2(0, 0);
            currValueTransform.localScale = new Vector3(1,1,1);
        }

        string mathSymbol = string.Empty;
        string percentageStr = string.Empty;
        if (showMathSymbol)
        {
            if (newValue > currValue)
            {
                mathSymbol = "+";
            }
            else if (newValue < currValue)
            {
                mathSymbol = "-";
            }
            else
            {
                // The sign shows the direction of change and both texts share it, since the
                // numbers themselves are passed through Abs. When the values are equal, the sign
                // follows newValue: 5,5 gives "+5" and -3,-3 gives "-3".
                mathSymbol = newValue < 0 ? "-" : "+";
            }
        }
        if (showPercent)
        {
            percentageStr = "%";
        }
        
        newValueText.text = mathSymbol + Mathf.Abs(newValue).ToString() + percentageStr;
        currValueText.text = mathSymbol + Mathf.Abs(currValue).ToString() + percentageStr;
        // The holder gets the same font size and final text as the new value.
        rootTextSizeAdjustHolder.fontSize = newValueText.fontSize;
        rootTextSizeAdjustHolder.text = mathSymbol + Mathf.Abs(newValue).ToString() + percentageStr;
        if (levelHeader != null)
        {
            levelHeader.color = preLevelupTextColor;
        }
        newValueText.color = preLevelupTextColor;

        // With nothing to roll from, the new value is placed at rest and the current value below
        // it. Play's tweens then move both to positions they already hold, so there is no visible
        // slide.
        if(currValue == 0 || currValue == newValue)
        {
            if (newValueTransform != null)
            {
                newValueTransform.anchoredPosition = new Vector2(0, 0);
            }
            if (currValueTransform != null)
            {
                currValueTransform.anchoredPosition = new Vector2(0, -rootSize.y);
            }
        }
    }

    public void Play(int newValue, int currValue, bool playSFX = false, Action completeCallback = null, SoundData overrideRollupSound = null)
    {
        isPlaying = true;
        Reset(newValue, currValue);

        Vector2 rootSize = GetComponent<RectTransform>().sizeDelta * translationScaler;

        // A new value equal to minValue rolls in zero time, but preStartDelay still applies. For
        // example, with minValue 1 and newValue 1, the jump happens after the delay.
        float rollupDur = newValue == minValue ? 0 : rollupDuration;
        newValueTransform
            .DOAnchorPosY(0, rollupDur)
            .OnComplete(() => {

                // The chime needs both playSFX and an assigned default sound. An override sound
                // alone never plays.
                if (rollupCompletedChimeSfx != null && playSFX)
                {
                    if (overrideRollupSound != null)
                    {
                        Contexts.sharedInstance.audio.PlaySound(overrideRollupSound);
                    }
                    else
                    {
                        Contexts.sharedInstance.audio.PlaySound(rollupCompletedChimeSfx);
                    }
                }

                punchScaleTarget.transform
                    .DOPunchScale(new Vector3(punchScale,punchScale,punchScale), punchScaleDuration)
                    .OnComplete(()=>
                    {
                        isPlaying = false;
                        completeCallback?.Invoke();
                    })
                    .SetUpdate(true);

                // Equal values take the decrease color, because the test is strictly greater.
                Color targetColor = newValue > currValue ? levelupTextColor: decreaseLevelTextColor;
                if(levelHeader != null)
                {
                    levelHeader.DOColor(targetColor, punchScaleDuration).SetUpdate(true);
                }
                newValueText.DOColor(targetColor, punchScaleDuration);
            })
            .SetDelay(preStartDelay)
            .SetUpdate(true);

        // Runs in parallel with the new-value slide, with the same delay and duration, so both
        // texts move together.
        currValueTransform
            .DOAnchorPosY(-rootSize.y, rollupDur)
            .SetDelay(preStartDelay)
            .SetUpdate(true);
    }
}
