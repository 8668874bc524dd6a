/*
 * Animates a page arrow image. Show pops it in from zero scale and then bobs it up and down
 * without end, and Hide shrinks it away or snaps it away at once. Every tween is tagged with this
 * object's instance ID, so a single Kill stops both the pop and the bob.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PageArrow : MonoBehaviour {
    private Image targetImage;
    public Color defaultColor;
    private float fadeDuration = .5f;

    private void Awake() {
        targetImage = GetComponent<Image>();
        targetImage.color = defaultColor;

        // Starts hidden at zero scale.
        Hide(false);
    }

    private void OnDisable() {
        Hide(false);
    }

    public void Show(System.Action onAnimComplete = null) {
        targetImage.transform.localScale = new Vector3(0f, 0f, 0f);
        targetImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);

        int id = GetInstanceID();
        // Stops any tweens still running for this ID, so a repeated Show restarts from zero scale.
        DOTween.Kill(id);

        targetImage.transform.DOScale(1f, fadeDuration)
            .SetEase(Ease.InOutBack)
            .OnComplete(() => {
                onAnimComplete?.Invoke();
                // Bobs up 9 units over 0.35 s and back down, repeating without end.
                // SetUpdate(true) keeps it moving while Time.timeScale is 0.
                targetImage.GetComponent<RectTransform>().DOAnchorPosY(9f, .35f)
                    .SetLoops(-1, LoopType.Yoyo)
                    .SetId(id)
                    .SetUpdate(true);
            })
            .SetId(id)
            .SetUpdate(true);
    }

    public void Hide(bool playAnim = true) {
        int id = GetInstanceID();
        // Passing true completes pending tweens before they are removed.
        DOTween.Kill(id, true);

        if (playAnim) {
            targetImage.transform.DOScale(0f, fadeDuration)
                .SetEase(Ease.InOutBack)
                .SetId(id);
        } else {
            targetImage.color = defaultColor;
            targetImage.transform.localScale = new Vector3(0f, 0f, 0f);
        }

        // The position is reset in both branches so the next Show starts from the base position.
        targetImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
    }
}
