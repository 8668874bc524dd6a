/*
 * Drives an edge arrow marker through three states. The canvas group fades in for OutOfScreen or
 * WithinScreen and fades out for Hidden. The arrow's rotation is smoothed toward a target angle
 * only while OutOfScreen, and callers place the marker by anchored position. Every real state
 * change first completes any running tweens on the rotation center and arrow. Subclasses can hook
 * WithinScreenHandler and UpdateArrowAnchorPosition.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ScreenEdgeIndicator : EntitasMono<GUIEntity, GUIContext>
{
    public enum ArrowIndicationState : int
    {
        OutOfScreen = 0,
        WithinScreen,
        Hidden
    }

    public CanvasGroup canvasGroup;
    public RectTransform arrowRotationCenter;
    public Image arrow;
    public RectTransform posSetRectTransform;

    /// <summary>
    /// Starts as Hidden to match the zero alpha set in Awake, so a first call with Hidden changes
    /// nothing.
    /// </summary>
    private ArrowIndicationState arrowIndicationState = ArrowIndicationState.Hidden;

    private void Awake()
    {
        canvasGroup.DOKill();
        canvasGroup.alpha = 0f;

        // arrow rotation center and image
        arrowRotationCenter.DOKill(true);
        arrow.transform.DOKill(true);

        arrowIndicationState = ArrowIndicationState.Hidden;
    }

    protected override void Link(GUIEntity entity)
    {
    }

    protected virtual void WithinScreenHandler()
    {
    }

    public void UpdateEdgeArrowState(ArrowIndicationState newState)
    {
        // Repeating the current state returns at once, so calling this every frame does not
        // restart the fade.
        if (arrowIndicationState != newState)
        {
            arrowIndicationState = newState;

            // DOKill(true) completes the tweens, so they jump to their end values instead of
            // stopping midway.
            arrowRotationCenter.DOKill(true);
            arrow.transform.DOKill(true);

            if (newState == ArrowIndicationState.WithinScreen)
                WithinScreenHandler();

            float tweenDuration = 0.2f;
            if (newState == ArrowIndicationState.WithinScreen || newState == ArrowIndicationState.OutOfScreen)
            {
                canvasGroup.DOKill();
                canvasGroup.DOFade(1f, tweenDuration);
            }
            else if (newState == ArrowIndicationState.Hidden)
            {
                canvasGroup.DOKill();
                canvasGroup.DOFade(0f, tweenDuration);
            }
        }
    }

    public void UpdateArrowRotation(float angleDeg)
    {
        if (arrowIndicationState == ArrowIndicationState.OutOfScreen)
        {
            Quaternion angle = Quaternion.Euler(0, 0, angleDeg);
            float lerpSpeed = 10;
            // Lerp moves a fraction deltaTime * 10 of the remaining angle each frame. At 60 fps
            // that is about one sixth, so the arrow eases in. Lerp clamps its fraction to 1, so a
            // frame of 0.1 s or longer snaps straight to the target.
            arrowRotationCenter.transform.rotation = Quaternion.Lerp(arrowRotationCenter.transform.rotation, angle, Time.deltaTime * lerpSpeed);
        }
    }

    public virtual void UpdateArrowAnchorPosition(Vector2 anchorPos)
    {
        posSetRectTransform.anchoredPosition = anchorPos;
    }
}
