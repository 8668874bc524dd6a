/*
 * Sets up and animates the end-of-game splash panel. When display data is set, the second cat
 * image is shown only in co-op mode, and the main cat sprite is picked from the saved gender.
 * ShowIntro fades the canvas group in from 0 to 1 over introDuration and then calls
 * OnPreShowCompleted. HideOutro fades it back to 0 over outroDuration, then runs Cleanup and the
 * caller's callback. Both sequences are tagged with the instance ID, so starting one kills the
 * other, and the animator is enabled only between ShowIntro and the outro or cleanup.
 */
using System;
using DG.Tweening;
using Gardaro;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EndGameSplashPanel : UIPanelDynamicData<EndGameSplashUIInfo>
{
    public CanvasGroup canvasGroup;
    public Image catMain;
    public Image catP2;

    public Sprite catMainMale;
    public Sprite catMainFemale;
    public Animator splashPanelAnimator;

    private void Awake()
    {
        // The animator stays idle from creation until ShowIntro enables it.
        splashPanelAnimator.enabled = false;
    }

    protected override void Link(GUIEntity entity)
    {
        base.Link(entity);
        entity.AddEndGameSplashPanel(this);
    }

    protected override void OnDisplayDataSet()
    {
        EndGameDisplayLogic();
    }

    protected override float GetStepDuration()
    {
        return cachedDisplayData.displayDuration;
    }

    public override void ShowIntro()
    {
        isAnimating = true;

        GetLinkedEntity().ReplaceUIPanelDisplayStatus(true);
        // Kills any intro or outro sequence still running under this panel's ID so two fades never
        // drive the alpha at once.
        DOTween.Kill(GetInstanceID());

        var duration = cachedDisplayData.introDuration;
        canvasGroup.alpha = 0;

        var seq = DOTween.Sequence();
        seq.SetId(GetInstanceID());
        seq.Join(canvasGroup.DOFade(1f, duration));
        // Chained after the fade, so the panel counts as shown only once alpha reaches 1.
        seq.AppendCallback(OnPreShowCompleted);

        splashPanelAnimator.enabled = true;
    }

    protected override void HideOutro(Action onOutroComplete = null)
    {
        DOTween.Kill(GetInstanceID());
        var duration = cachedDisplayData.outroDuration;

        var seq = DOTween.Sequence();
        seq.SetId(GetInstanceID());
        seq.Append(canvasGroup.DOFade(0f, duration));
        seq.AppendCallback(() =>
        {
            Cleanup();
            onOutroComplete?.Invoke();
        });

        // The animator stops as soon as the outro starts, not when the fade ends.
        splashPanelAnimator.enabled = false;
    }

    protected override void Cleanup()
    {
        base.Cleanup();

        splashPanelAnimator.enabled = false;
    }

    private void EndGameDisplayLogic()
    {
        catP2.gameObject.SetActive(Contexts.sharedInstance.gameState.isCoOpMode);
        var currGender = SaveGameManager.Instance.currSaveSlot.savedGender;
        // Any saved gender other than MALE gets the female sprite.
        catMain.sprite = currGender == CharacterGender.MALE ? catMainMale : catMainFemale;
    }
}
