/*
 * Shows a running total of value changes as a floating "+N" or "-N" label that fades in, rises,
 * can pulse in size, waits, then sinks and fades out. Calls that arrive while the label is showing
 * add to cacheValueDiff and restart one DOTween sequence keyed by this GameObject's instance ID.
 * The shown number therefore keeps adding up until a sequence finishes. On completion it invokes
 * the latest callback, then resets the total to zero and hides the text.
 */
using DG.Tweening;
using Sigtrap.Relays;
using TMPro;
using UnityEngine;

public class UIValueDiffDisplay : MonoBehaviour {

	/// <summary>
	/// -1 marks a size not yet captured; the first Awake or reset records the text's starting font
	/// size, which later pulses scale from.
	/// </summary>
	float valueDiffInitialFontSize = -1;

	[Tooltip("how long do we allow this accounting window, before we sum it up")]
	public float tabulationWindowDuration = 1.5f;

	public float riseHeight = 10;

	public float scalePulseSizeMultiplier = 1.2f;

	/// <summary>
	/// One tween ID shared by every sequence this component builds, so Kill and IsTweening target
	/// only its own sequence.
	/// </summary>
	int valueDiffVisualsTweenID;

	public int cacheValueDiff {
		get; private set;
	}

	public TextMeshProUGUI valueDiffText;

	void Awake() {
		if(valueDiffInitialFontSize < 0) {
			valueDiffInitialFontSize = valueDiffText.fontSize;
		}

		valueDiffVisualsTweenID = gameObject.GetInstanceID();

		ResetValueDiffVisuals();
	}

	public void RefreshValueChanges(int value, System.Action tabulateCompletedCallback = null) {
		// A zero change adds nothing; its callback fires at once only when no sequence is running,
		// and while one runs this call returns without invoking it.
		if(value == 0) {
			if(!DOTween.IsTweening(valueDiffVisualsTweenID)) {
				tabulateCompletedCallback?.Invoke();
			}

			return;
		}

		cacheValueDiff += value;

		// Changes that cancel out, such as +5 then -5, leave the running sequence and the text as
		// they are.
		if(cacheValueDiff == 0) { return; }

		valueDiffText.enabled = true;

		// Negative totals already carry a minus sign, so only zero or positive totals get "+".
		string mathSymbol = cacheValueDiff < 0 ? "" : "+";

		// While a sequence with a pulse runs, the text changes at the pulse peak instead, so the
		// new number appears with the pulse.
		if((!DOTween.IsTweening(valueDiffVisualsTweenID) || scalePulseSizeMultiplier <= 1) && cacheValueDiff != 0) {
			valueDiffText.text = mathSymbol + cacheValueDiff;
		}

		valueDiffText.fontSize = valueDiffInitialFontSize;

		// Killing the previous sequence drops its completion callback, so only the newest call's
		// callback fires.
		DOTween.Kill(valueDiffVisualsTweenID);

		Sequence s = DOTween.Sequence();
		s.SetId(valueDiffVisualsTweenID);

		float introOutroDuration = 0.25f;

		//appear
		s.Join(valueDiffText.DOFade(1, introOutroDuration));

		//rise
		if(riseHeight > 0) {
			s.Join(
				valueDiffText.rectTransform.DOAnchorPosY(riseHeight, introOutroDuration * 0.7f)
					.SetEase(Ease.OutBack).SetDelay(introOutroDuration * 0.3f)
				);
		}

		//scale pulse
		if(scalePulseSizeMultiplier > 1) {
			s.Append(
				valueDiffText
					.DOFontSize(valueDiffInitialFontSize * scalePulseSizeMultiplier, introOutroDuration * 0.5f)
					.OnComplete(() => {
						valueDiffText.text = mathSymbol + cacheValueDiff;
						//pulse back
						valueDiffText.DOFontSize(valueDiffInitialFontSize, introOutroDuration * 0.5f);
					})
			);
		}

		//wait for accounting period
		s.AppendInterval(tabulationWindowDuration);

		//disappear
		s.Append(valueDiffText.rectTransform.DOAnchorPosY(0, introOutroDuration).SetEase(Ease.InBack));
		s
			.Join(
				valueDiffText.DOFade(0, introOutroDuration).SetDelay(introOutroDuration * 0.5f)
			);

		// Completion runs the callback first, then resets, which zeroes cacheValueDiff and hides
		// the text.
		s.OnComplete(
			() => {
				tabulateCompletedCallback?.Invoke();
				ResetValueDiffVisuals();
			}
		);
	}

	public void ResetValueDiffVisuals() {
		if(valueDiffInitialFontSize < 0) {
			valueDiffInitialFontSize = valueDiffText.fontSize;
		}

		Color c = valueDiffText.color;
		c.a = 0;
		valueDiffText.color = c;

		Vector2 pos = valueDiffText.rectTransform.anchoredPosition;
		pos.y = 0;
		valueDiffText.rectTransform.anchoredPosition = pos;

		valueDiffText.fontSize = valueDiffInitialFontSize;
		valueDiffText.rectTransform.localScale = new Vector3(1, 1, 1);

		cacheValueDiff = 0;
		DOTween.Kill(valueDiffVisualsTweenID);
		valueDiffText.enabled = false;
	}
}
