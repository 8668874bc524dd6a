/*
 * An Image that fades in and out, registered on its GUI entity through Link. Show resets alpha to
 * zero, fades to finalAlpha regardless of time scale, and returns the fade length so callers can
 * wait on it. Hide fades back to zero and then deactivates the object. Either flag makes its step
 * a no-op, in which case Show returns 0.
 */
using System;
using DG.Tweening;
using Entitas;
using ProjectStar;
using UnityEngine;
using UnityEngine.UI;

public class UIPanelUnderlayMask : EntitasMono<GUIEntity, GUIContext>
{
    private Image image;

    public bool disableIntro;
    public bool disableOutro;

    [Range(0.1f, 1f)]
    public float finalAlpha = 0.5f;

    [Range(0.1f, 2f)]
    public float fadeDuration = 0.5f;

    private void Awake()
    {
        image = GetComponent<Image>();
        image.color = new Color(image.color.r, image.color.g, image.color.b, 0f);
    }

    protected override void Link(GUIEntity entity)
    {
        entity.AddUIPanelUnderlayMask(this);
    }

    public float Show()
    {
        if (disableIntro)
        {
            return 0f;
        }

        image.DOKill();
        gameObject.SetActive(true);
        image.color = new Color(image.color.r, image.color.g, image.color.b, 0f);
        image.DOFade(finalAlpha, fadeDuration).SetUpdate(true);
        return fadeDuration;
    }

    public void Hide()
    {
        if (disableOutro)
        {
            return;
        }

        image.color = new Color(image.color.r, image.color.g, image.color.b, finalAlpha);
        // The object is deactivated only after the fade completes; a Show called during the
        // fade-out kills this fade, so its callback does not run.
        image.DOFade(0f, fadeDuration).OnComplete(() => { gameObject.SetActive(false); });
    }
}
