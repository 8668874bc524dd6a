/*
 * Moves a focus highlight image over whichever tracked button is confirmed. A confirm tweens it
 * there with DOTween and raises onTabFocusAnimationCompleted on arrival, while ResetPos snaps it
 * into place. Both paths share calculateFocusPos, which locks one axis to this object's own
 * position and offsets the other.
 */
using System.Collections.Generic;
using DG.Tweening;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.UI;

public class UITabFocus : MonoBehaviour {
	public List<UIButton> focusTargets = new List<UIButton>();

	public Image focusDisplay;
	public float animDuration = 0.5f;
	public Ease moveEase;

	public float widthCompensateFactor;
	public float heightCompensateFactor;

	public enum SlideDir { Vertical, Horizontal }
	public SlideDir slideDir;

	public Relay onTabFocusAnimationCompleted = new Relay();

	void Awake() {
		// Only buttons listed in focusTargets before Awake move the highlight.
		foreach(UIButton btn in focusTargets) {
			btn.OnSelectionConfirmed.AddListener(OnSelectionConfirmed);
		}
	}

	public void ResetPos(UIButton defaultBtn) {
		Vector2 finalPos = calculateFocusPos(defaultBtn.gameObject);
        focusDisplay.GetComponent<RectTransform>().anchoredPosition = finalPos;
    }

	void OnSelectionConfirmed(UIButton targetBtn, int playerID) {
		if(targetBtn == null) { return; }

        Vector2 finalPos = calculateFocusPos(targetBtn.gameObject);
        // SetUpdate(true) runs the tween on unscaled time, so the highlight still moves while the
        // time scale is zero.
        focusDisplay.GetComponent<RectTransform>().DOAnchorPos(finalPos, animDuration)
			.SetEase(moveEase)
			.SetUpdate(true)
			.OnComplete(() => { onTabFocusAnimationCompleted?.Dispatch(); })
		;
    }
    /// <summary>
    /// Copies the target's anchored position, pins the cross axis to this transform's anchored
    /// position, and shifts the slide axis by this transform's width and height times their
    /// factors. For example, Horizontal with size 200x40, factors 0.5 and 0, and target x 100 gives
    /// x = 100 + 100 + 0 = 200.
    /// </summary>
    Vector2 calculateFocusPos(GameObject targetGO) {
        Vector3 targetPos = targetGO.GetComponent<RectTransform>().anchoredPosition;
        Vector3 thisPos = transform.GetComponent<RectTransform>().anchoredPosition;
        Vector2 sizeDelta = transform.GetComponent<RectTransform>().sizeDelta;

		if(slideDir == SlideDir.Horizontal) {
			targetPos.y = thisPos.y;
            targetPos.x += sizeDelta.x * widthCompensateFactor;
            targetPos.x += sizeDelta.y * heightCompensateFactor;

        } else if(slideDir == SlideDir.Vertical) {
			targetPos.x = thisPos.x;
			targetPos.y += sizeDelta.x * widthCompensateFactor;
            targetPos.y += sizeDelta.y * heightCompensateFactor;
		}

		return targetPos;
	}
}
