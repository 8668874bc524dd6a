/*
 * Counter display for a collectible value that fades in on a change, rolls the shown number from
 * the old value to the new one, then may hide itself. Subclasses supply the value and subscribe to
 * changes. On a change, the handler shows the counter and hands the difference to
 * UIValueDiffDisplay together with UpdateValue, which starts the roll; when the roll completes,
 * the auto-hide coroutine may run.
 */
using Entitas;
using System.Collections;
using TMPro;
using UnityEngine;
using System;
using DG.Tweening;

public abstract class CollectibleBaseUIBehaviour : EntitasMono<GUIEntity, GUIContext>
{
	public CanvasGroup canvasGroup;
	public TextMeshProUGUI currValueText;
	public UIValueDiffDisplay UIValueDiffDisplayRef;
	/// <summary>
	/// The value difference that maps to input 1 of rollupDurationCurve; larger differences give
	/// inputs above 1.
	/// </summary>
	public int maxRollValueSampleThreshold = 1000;
	public float minRollupDuration = 0.1f;
	public float maxRollupDuration = 3f;
    public AnimationCurve rollupDurationCurve;
   
	public float postRollupDisplayDuration = 1.5f;

	[Tooltip("sometimes we want to keep the gold display on like in the kidd workshop")]
	public bool autoHidePostRollup = true;

    /// <summary>
    /// represents the root game object that controls show & hide
    /// </summary>
    public GameObject displayRoot;


    private float showHideFadeDuration = 0.4f;

    private int currDisplayedValue;
    private bool isShowing;
    private int rollupTweenID;

    #region abstract
    protected abstract void SafeAddCollectionListener(Action<int, int> eventHandler);
    protected abstract int GetCollectibleValue();
    #endregion

    #region MonoBehaviour

    protected virtual void Awake()
    {
        // The per-instance tween id lets DOTween.Kill stop only this counter's roll.
        rollupTweenID = this.GetInstanceID();

        // Starts hidden; Hide deactivates the object once its fade completes.
        Hide();
    }

    #endregion

    #region Entitas

    protected override void Link(GUIEntity entity)
    {

	}

    #endregion

    #region MonoBehaviour

    protected override void OnEnable()
    {
        base.OnEnable();

        currValueText.text = GetCollectibleValue().ToString();
        SafeAddCollectionListener(OnValueChangedEventHandler);
    }

    #endregion

    #region event handler

    void UpdateValue()
    {
		int val = GetCollectibleValue();
		// If the display already shows the new value, it steps back by the pending difference so
		// the roll has a range: value 150 with a difference of 50 rolls from 100 to 150.
		if (currDisplayedValue == val)
        {
            currDisplayedValue = val - UIValueDiffDisplayRef.cacheValueDiff;
        }
        // Stops a pending auto-hide and the running roll, so the new roll starts from the number
        // shown now.
        StopAllCoroutines();

		DOTween.Kill(rollupTweenID);

        RollupToAmt();

        
    }
	#endregion

	#region setters
	public bool Show()
    {
        // Returns true only when the counter was hidden before this call.
        bool wasHidden = isShowing == false;
        if (isShowing == false)
        {
            UIValueDiffDisplayRef.ResetValueDiffVisuals();
            int val = GetCollectibleValue();
            currValueText.text = GetCollectibleValue().ToString();
            currDisplayedValue = val;
        }

        isShowing = true;

        gameObject.SetActive(true);
		canvasGroup.DOKill();
        canvasGroup.DOFade(1, showHideFadeDuration);

		return wasHidden;
    }

    public void Hide()
    {
        isShowing = false;

        UIValueDiffDisplayRef.ResetValueDiffVisuals();

        StopAllCoroutines();

		canvasGroup.DOKill();
        // Text and displayed value resync only after the fade, then the object deactivates;
        // SetUpdate(true) lets the fade finish when timeScale is 0.
        canvasGroup.DOFade(0, showHideFadeDuration).OnComplete(() =>
        {
            int val = GetCollectibleValue();
            currValueText.text = GetCollectibleValue().ToString();
            currDisplayedValue = val;
            gameObject.SetActive(false);
        }).SetUpdate(true);
    }

    #region visuals
    void RollupToAmt()
    {
        int currAmt = GetCollectibleValue();
        int valueDif = Mathf.Abs(currAmt - currDisplayedValue);
        // The duration comes from the absolute gap between the shown and the real value.
        float duration = SampleRollupDuration(valueDif);

        	DOTween.To(
			() => currDisplayedValue, 
			(x) => currDisplayedValue = x, 
			currAmt, 
			duration).OnUpdate(() =>
		{
			currValueText.text = currDisplayedValue.ToString();
		}).OnComplete(() =>
		{
            //close after a while
            if (gameObject.activeInHierarchy)
            {

                // Unity cannot start a coroutine on an inactive object, hence the active check.
                StartCoroutine(WaitToAutoHide());
            }
		}).SetId(rollupTweenID);
	}

    IEnumerator WaitToAutoHide()
    {
        // Hides only when auto-hide is on and no difference is pending; the check runs again after
        // the wait in case a new change arrived.
        if (autoHidePostRollup &&  UIValueDiffDisplayRef.cacheValueDiff == 0)
        {

            yield return new WaitForSeconds(postRollupDisplayDuration);

            if (UIValueDiffDisplayRef.cacheValueDiff == 0)
            {
                Hide();
            }
        }
    }

    float SampleRollupDuration(float valueDiff)
    {
        // With threshold 1000 and a difference of 250 the curve is sampled at 0.25; if it returns
        // 0.5, the defaults give (3 - 0.1) × 0.5 + 0.1 = 1.55 seconds.
        float normalize01 = valueDiff / maxRollValueSampleThreshold;
        float sampled01Lerp = rollupDurationCurve.Evaluate(normalize01);

        float result = (maxRollupDuration - minRollupDuration) * sampled01Lerp + minRollupDuration;

        return result;
    }
    #endregion

    protected void OnValueChangedEventHandler(int oldValue, int newValue)
    {
        if (Contexts.sharedInstance.framework.isGameOver) return;

        // When the counter was hidden, the roll starts from oldValue so the change is seen.
        if (Show())
        {
            currValueText.text = oldValue.ToString();
            currDisplayedValue = oldValue;
        }

        int valDif = newValue - oldValue;
        UIValueDiffDisplayRef.RefreshValueChanges(valDif, UpdateValue);
    }
	#endregion


	#region util
	[Serializable]
    public class RollupInfo
    {
        public int valueThreshold;
        public float rollupDuration; 
    }
    #endregion
}
