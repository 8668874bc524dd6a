/*
 * Auto-save notice. ShowPrompt builds one sequence with the ID "AutoSavePrompt": it fades in while
 * sliding up from y -25 to 0, holds for showDuration, then fades out while sliding back to -25,
 * and finally runs the optional callback.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class SaveNotifierHUDBehaviour : EntitasMono<GUIEntity, GUIContext>
{
    public Canvas canvas;
    public CanvasGroup displayCanvasGroup;

    [Header("Fade Durations")]
    public float fadeInDuration;
    public float fadeOutDuration;

    private void Awake()
    {
        HidePromptImmediate();
    }

    protected override void Link(GUIEntity entity)
    {
        entity.ReplaceSaveNotifierHUD(this);
        entity.AddCanvas(canvas);
        entity.AddScaleCache(transform.localScale);
    }

    public void HidePromptImmediate()
    {
        displayCanvasGroup.alpha = 0f;
    }

    public void ShowPrompt(float showDuration, TweenCallback onCompleteCallback = null)
    {
        // Any running notice is killed before the null check, so a new call always restarts it
        // from the beginning.
        DOTween.Kill("AutoSavePrompt");
        
        if (displayCanvasGroup == null)
        {
            return;
        }

        RectTransform rt = displayCanvasGroup.GetComponent<RectTransform>();
        rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, -25);

        Sequence seq = DOTween.Sequence();
        
        seq.Append(DOTween.To(() => displayCanvasGroup.alpha, x => displayCanvasGroup.alpha = x, 1f, fadeInDuration));
        seq.AppendInterval(showDuration);
        seq.Append(DOTween.To(() => displayCanvasGroup.alpha, x => displayCanvasGroup.alpha = x, 0f, fadeOutDuration));

        seq.Insert(0, rt.DOAnchorPosY(0, fadeInDuration));
        // The slide-back starts when the fade-out starts. For example, with fadeInDuration 0.2 and
        // showDuration 2, it begins at 2.2 seconds.
        seq.Insert(fadeInDuration + showDuration, rt.DOAnchorPosY(-25, fadeOutDuration));
        
        if (onCompleteCallback != null)
        {
            // The callback runs only after the fade-out ends; a notice killed earlier by a new
            // call never runs it.
            seq.AppendCallback(onCompleteCallback);
        }
        
        seq.SetId("AutoSavePrompt");

        return;
    }
}
