/*
 * Shows the localized instruction text of a TutorialInfo and slides the panel's translation root
 * in from an offset position and back out, using 0.5-second InOutBack tweens. Show does nothing
 * but run the callback when the development setting hides tutorials. If the panel is already
 * showing or animating, Show first forces the current presentation to finish and only then runs
 * ShowHelper, which calls the base show and starts the slide. The on-screen and off-screen
 * positions are captured once in Awake, so translationRoot must sit at its on-screen anchored
 * position when the component wakes.
 */
using DG.Tweening;
using ProjectStar.Localization;
using TMPro;
using UnityEngine;

public class TutorialPanel : UIPanelDynamicData<TutorialInfo>
{
    public TextMeshProUGUI content;

    /// <summary>
    /// Subtracted from the on-screen position to get the hidden one; an on-screen position of (0,0)
    /// with an amount of (0,200) gives a hidden position of (0,-200).
    /// </summary>
    public Vector2 customSlideMoveAmt;
    private Vector2 inScreenPos;
    private Vector2 outScreenPos;

    void Awake()
    {
        inScreenPos = translationRoot.anchoredPosition;
        outScreenPos = inScreenPos - customSlideMoveAmt;
    }

    protected override void Link(GUIEntity entity)
    {
        base.Link(entity);

        entity.AddTutorialPanel(this);
        // Records the canvas's local scale on the entity at link time.
        entity.AddScaleCache(entity.canvas.value.transform.localScale);
    }

    public override void Show(TutorialInfo displayData, System.Action completionCallback = null)
    {
        if (GameConfig.Instance.development.hideTutorialPanel)
        {
            // The callback still fires when the panel is suppressed, so callers waiting on it
            // carry on as if it had been shown.
            completionCallback?.Invoke();
            return;
        }
        else if (GetLinkedEntity().uIPanelDisplayStatus.isShowing || isAnimating)
        {
            // The new show is deferred until the running presentation is forced to complete, so
            // two slides never overlap.
            ForceCompletePresentation(
                true,
                () => ShowHelper(displayData, completionCallback)
            );
        }
        else
        {
            ShowHelper(displayData, completionCallback);
        }
    }

    private void ShowHelper(
        TutorialInfo displayData,
        System.Action completionCallback = null
    )
    {
        base.Show(displayData, completionCallback);

        // Killing any running tween first keeps a leftover slide from overriding the snap to the
        // hidden position.
        translationRoot.DOKill();
        translationRoot.anchoredPosition = outScreenPos;
        translationRoot.DOAnchorPos(inScreenPos, 0.5f).SetEase(Ease.InOutBack);
    }

    protected override void HideOutro(System.Action onOutroComplete = null)
    {
        // Mirrors the skip in Show: the outro callback runs at once and no slide plays.
        if (GameConfig.Instance.development.hideTutorialPanel)
        {
            onOutroComplete?.Invoke();
            return;
        }

        base.HideOutro(onOutroComplete);

        translationRoot.DOKill();
        translationRoot.DOAnchorPos(outScreenPos, 0.5f).SetEase(Ease.InOutBack);
    }

    protected override void OnDisplayDataSet()
    {
        // Uses the inline content when the translation ID has no translation.
        string textContent = LocalizationTools.TranslateOrDefault(
            cachedDisplayData.instructions.translateID,
            cachedDisplayData.instructions.content
        );
        if (Contexts.sharedInstance.game.hasObjectiveInteractor)
        {
            int playerID = Contexts.sharedInstance.game.objectiveInteractor.value.playerId.value;
        }
        // Sprite tags are resolved for all players before the text is assigned.
        textContent = RichTextSpriteHelper.ReplaceRichTextSpriteTagsAllPlayers(
            textContent,
            true
        );

        content.text = textContent;
    }

    public override void AdvanceStep()
    {
        // With no display duration, each call moves one step; on completion the relay is
        // dispatched, coroutines stop and the step resets to -1.
        if (!cachedDisplayData.useDisplayDuration)
        {
            currDisplayStep++;

            if (IsCompleted())
            {
                callbackRelay?.Dispatch();
                StopAllCoroutines();
                currDisplayStep = -1;
            }
        }
        else
        {
            // Timed tutorials use the base step handling.
            base.AdvanceStep();
        }
    }
}
