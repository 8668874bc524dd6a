/*
 * Static helpers for UI panels: placing a text box with a tail above or below its anchor by the
 * sign of a height, revealing TextMeshPro text character by character with a beep, shaking a cost
 * label red, and showing the shared system, save-migration and confirmation message panels. The
 * message helpers take their panels from Contexts.sharedInstance.gUI and hand over callbacks that
 * the panels run on a choice or when presentation ends. The typewriter reveal and its skip share
 * state only through the text's maxVisibleCharacters and its DOTween tweens.
 */
using System;
using System.Linq;
using System.Text;
using DG.Tweening;
using ProjectStar;
using ProjectStar.Localization;
using Rewired;
using TMPro;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Gardaro;

public static class UIPanelHelper
{
    // These calculations are specifically made around a 0.5f anchor.
    // Don't expect this to work well without capturing the height from the BG rect.
    public static void OrientateTextBoxPivot(float attachedHeight, RectTransform textBoxBG, RectTransform textPanelLayout, float tailHeightOffset)
    {
        // A negative height puts anchors and pivot at y = 1, so the box hangs down from its top
        // edge; zero or above gives y = 0, so it grows up from its bottom edge. For example,
        // attachedHeight -3 gives r = 1. Only the y components change.
        var r = attachedHeight < 0f ? 1f : 0f;
        textBoxBG.anchorMin = new Vector2(textBoxBG.anchorMin.x, r);
        textBoxBG.anchorMax = new Vector2(textBoxBG.anchorMax.x, r);
        textBoxBG.pivot = new Vector2(textBoxBG.pivot.x, r);
        textPanelLayout.anchorMin = new Vector2(textPanelLayout.anchorMin.x, r);
        textPanelLayout.anchorMax = new Vector2(textPanelLayout.anchorMax.x, r);
        textPanelLayout.pivot = new Vector2(textPanelLayout.pivot.x, r);

        // Modify the text box position so that the triangle tail join nicely
        textBoxBG.anchoredPosition = new Vector2(textBoxBG.anchoredPosition.x, tailHeightOffset);
        textPanelLayout.anchoredPosition = new Vector2(textPanelLayout.anchoredPosition.x, 0f);
    }

    public static void OrientateTail(float attachedHeight, GameObject btmTail, GameObject topTail, Transform ownerTransform)
    {
        // How much the height must travel to begin flipping to the opposite pole
        var polarThreshold = 0f;

        // This is the same test as in OrientateTextBoxPivot, so the top tail shows exactly when
        // the box is pivoted from its top, and only one tail is active at a time.
        bool flipHeight = attachedHeight < polarThreshold;
        btmTail.SetActive(!flipHeight);
        topTail.SetActive(flipHeight);
    }

    public static Canvas ReparentToCanvas(GameObject gameObject)
    {
        GUIEntity guiEntity = UnityEntitasHelper.GetSpecificEntity<GUIEntity>(gameObject);
        // When the object has no GUI entity, or its entity has no canvas, the parent is left
        // unchanged and the method returns null.
        if (guiEntity != null && guiEntity.hasCanvas)
        {
            gameObject.transform.SetParent(guiEntity.canvas.value.transform);
            // SetParent keeps the world transform by default, so scale and rotation are reset to
            // fit the canvas's local space.
            gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            gameObject.transform.localRotation = Quaternion.identity;
            return guiEntity.canvas.value;
        }
        return null;
    }
    public static void AnimateTypewriterText(
        UIPanelBase targetPanel,
        TextMeshProUGUI targetText,
        float paragraphDuration,
        float startDelay,
        Action completionCallback,
        SoundData dialogBeepVoice = null)
    {
        AudioConfig gameAudioConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig;
        int charPerBeepInterval = gameAudioConfig.dialogCharactersPerBeep;

        TMP_TextInfo textInfo = targetText.GetTextInfo(targetText.text);
        float noiseInterval = AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.dialogBeepInterval;
        // The reveal lasts one beep interval per beep. For example, 45 characters at 4 per beep
        // gives CeilToInt(11.25) = 12 beeps, and with a 0.05 interval the tween runs 0.6 seconds.
        int calculatedSoundCount = Mathf.CeilToInt((float)textInfo.characterCount / charPerBeepInterval);
        // Per-word mode tracks where the last beep happened, starting at 0. Per-count mode tracks
        // the next threshold instead, so its first beep comes once charPerBeepInterval characters
        // are visible.
        int lastDisplayedCharacterIndex = gameAudioConfig.playDialogBeepPerWord ? 0 : charPerBeepInterval;

        targetText.ForceMeshUpdate();

        // Stops any earlier reveal on this text so that two tweens do not both drive
        // maxVisibleCharacters.
        targetText.DOKill();
        // Rich-text tags are stripped from the parsed text, so its indexes line up with the
        // visible character count used below.
        string targetTextString = targetText.GetParsedText();
        if (dialogBeepVoice == null)
        {
            dialogBeepVoice = AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.dialogueBeep;
        }
        // Runs on every tween update. It closes over lastDisplayedCharacterIndex, so that marker
        // persists across the updates of this one reveal.
        TweenCallback chunkFinishedCallback = () =>
        {
            // Don't play sound if not considered visible     
            if (!targetText.havePropertiesChanged) { return; }

            bool shouldTickNoise = false;
            if (gameAudioConfig.playDialogBeepPerWord)
            {
                // Takes the characters revealed since the last beep; a space among them means a
                // word boundary was passed. For example, with the marker at 0 and 4 characters of
                // "Hi there" showing, "Hi t" has a space, so it beeps and the marker moves to 4.
                string substring = targetTextString.Substring(lastDisplayedCharacterIndex, targetText.maxVisibleCharacters - lastDisplayedCharacterIndex);
                if (substring.Contains(' '))
                {
                    shouldTickNoise = true;
                    lastDisplayedCharacterIndex = targetText.maxVisibleCharacters;
                }
            }
            else if (targetText.maxVisibleCharacters - lastDisplayedCharacterIndex >= 0)
            {
                shouldTickNoise = true;
                lastDisplayedCharacterIndex += charPerBeepInterval;
            }

            if (shouldTickNoise)
            {
                Contexts.sharedInstance.audio.PlaySound(dialogBeepVoice);
            }
        };

        targetText.maxVisibleCharacters = 0;
        // Linear easing keeps the reveal rate constant, so beeps stay evenly spaced. The tween
        // runs in fixed update and follows the time scale.
        targetText.DOMaxVisibleCharacters(textInfo.characterCount, noiseInterval * calculatedSoundCount)
            .SetUpdate(UpdateType.Fixed, false)
            .SetEase(Ease.Linear)
            .SetDelay(startDelay)
            .OnComplete(() =>
            {
                completionCallback?.Invoke();
            })
            .OnUpdate(chunkFinishedCallback);
    }

    public static void TrySkipAnimateTypewriterText(UIPanelBase targetPanel, TextMeshProUGUI targetText, out bool animationCompleted)
    {
        int textCharCount = targetText.GetTextInfo(targetText.text).characterCount;
        // This is true only if the text was already fully shown before this call.
        animationCompleted = (targetText.maxVisibleCharacters == textCharCount);
        // Kill the tween and instantly force it to finish
        targetText.DOKill();
        targetText.maxVisibleCharacters = textCharCount;
    }

    public static void ShowCannotAffordCostTextEffect(TextMeshProUGUI costText)
    {
        // Kill existing shake just in case
        costText.rectTransform.DOKill(true);
        costText.DOKill(true);

        float duration = 0.3f;
        Color shakeColour = Color.red;

        float distance = 10;
        int shakes = 25;
        Vector2 vibratePos = new Vector2(1, 0) * distance;
        costText.rectTransform.DOShakeAnchorPos(
            duration, new Vector3(vibratePos.x, vibratePos.y, 0f), shakes, fadeOut: true, snapping: false);
        // Two yoyo loops of 0.15 seconds turn the text red and back again within the 0.3 second
        // shake.
        costText
            .DOColor(shakeColour, duration * 0.5f)
            .SetLoops(2, LoopType.Yoyo);
    }

    public static void ShowSystemMessageWithChoices(ScriptLocalizedTerms messageTerm, Action onChoiceYesEventCallback)
    {
        string translatedMessage = messageTerm.TranslateOrDefault();
        var systemMessagePanel = Contexts.sharedInstance.gUI.systemMessagePanel.value;
        var ui = new MessageUIInfo
        {
            contentMessage = new Line()
            {
                content = translatedMessage
            },
            showChoicePrompts = true,
            showOnlyCancelPrompt = false,
            displaySprite = null
        };
        // AddOnce drops the listener after its first dispatch, so repeated calls do not stack
        // callbacks.
        systemMessagePanel.onChoiceYesEvent.AddOnce(onChoiceYesEventCallback);
        systemMessagePanel.Show(ui);

        foreach (UIButtonLegend buttonLegend in systemMessagePanel.buttonLegends)
        {
            buttonLegend.RefreshButtonPrompt(0);
        }
    }

    // If Used, please make sure to hide it once the messaging is finished or we don't want the user to see it anymore.
    public static void ShowSaveMigrationNotificationSystemMessage(Action callback)
    {
        SaveMigrationMessagePanel saveMigrationMessagePanel = Contexts.sharedInstance.gUI.saveMigrationMessagePanel.value;
        string translatedMsg = ScriptLocalizedTerms.SAVE_MIGRATION.TranslateOrDefault();
        MessageUIInfo ui = new MessageUIInfo
        {
            contentMessage = new Line()
            {
                content = translatedMsg
            },
            showChoicePrompts = false,
            showOnlyCancelPrompt = false,
            displaySprite = null,
        };

        //  This Panel should not allow any user action/input. Requires fixed time to read
        saveMigrationMessagePanel.Show(ui, (() =>
        {
            // The flag is cleared before the caller is notified, so the callback already sees it
            // as false.
            Main.SaveMigrated = false;
            //  Notify that Save Migration Show has ended
            callback?.Invoke();
        }));
    }

    public static void ShowSystemMessage(ScriptLocalizedTerms messageTerm, Action completionCallback = null, string appendMessage = "", bool showMewGamesIcon = false, MewGameFlags mewGameFlags = MewGameFlags.None)
    {
        SystemMessagePanel systemMessagePanel = Contexts.sharedInstance.gUI.systemMessagePanel.value;

        bool isCurrentlyShowing = Contexts.sharedInstance.gUI.systemMessagePanelEntity.uIPanelDisplayStatus.isShowing;
        // A message already showing is completed first, and the new one is shown from its
        // completion callback, so the two never overlap.
        if (isCurrentlyShowing)
        {
            systemMessagePanel.CompletePresentation(true, () => ShowSystemMessagePanelHelper(messageTerm, completionCallback, appendMessage, mewGameFlags));
        }
        else
        {
            ShowSystemMessagePanelHelper(messageTerm, completionCallback, appendMessage, mewGameFlags);
        }
    }

    private static void ShowSystemMessagePanelHelper(ScriptLocalizedTerms messageTerm, Action completionCallback = null, string appendMessage = "", MewGameFlags mewGameFlags = MewGameFlags.None)
    {
        string translatedMessage = messageTerm.TranslateOrDefault();
        SystemMessagePanel systemMessagePanel = Contexts.sharedInstance.gUI.systemMessagePanel.value;
        MessageUIInfo ui = new MessageUIInfo
        {
            contentMessage = new Line()
            {
                content = translatedMessage
            },
            showChoicePrompts = false,
            showOnlyCancelPrompt = false,
            displaySprite = null,
            mewGameFlags = mewGameFlags
        };

        // The appended text goes on its own line after the translated message: "A" plus "B"
        // becomes "A", a line break, "B" and a trailing line break.
        if (!String.IsNullOrEmpty(appendMessage))
        {
            StringBuilder messageBuilder = new StringBuilder(ui.contentMessage.content);
            messageBuilder.AppendLine();
            messageBuilder.AppendLine(appendMessage);
            ui.contentMessage.content = messageBuilder.ToString();
        }

        systemMessagePanel.Show(ui, completionCallback);
    }

    public static void HideSystemMessage()
    {
        SystemMessagePanel systemMessagePanel = Contexts.sharedInstance.gUI.systemMessagePanel.value;
        // The Unity null check also skips a destroyed panel. Nothing happens when the panel is not
        // showing.
        if (systemMessagePanel && systemMessagePanel.GetUIPanelDisplayStatus())
        {
            systemMessagePanel.ForceCompletePresentation(true);
        }
    }

    public static void ShowMessagePanelConfirmMewGameModifiers(Action onChoiceYesCallback, MewGameFlags mewGameFlags, int initiatorPlayerID, CustomUINavigationTracker navigationTracker = null)
    {
        // Keeps the tracker's earlier flag so it can be restored as it was, rather than forced to
        // false, when the panel finishes.
        bool originalHaltNavigationFlag = false;
        if (navigationTracker != null)
        {
            originalHaltNavigationFlag = navigationTracker.haltNavigation;
            navigationTracker.haltNavigation = true;
        }

        string translatedMessage = ScriptLocalizedTerms.MEW_GAME_CONFIRMATION.TranslateOrDefault();
        MessagePanel messagePanel = Contexts.sharedInstance.gUI.messagePanel.value;
        MessageUIInfo ui = new MessageUIInfo
        {
            contentMessage = new Line()
            {
                content = translatedMessage
            },
            showChoicePrompts = true,
            showOnlyCancelPrompt = false,
            displaySprite = null,
            mewGameFlags = mewGameFlags,
            initiatorPlayerID = initiatorPlayerID,
            allowMouseInput = false
        };

        messagePanel.onChoiceYesEvent.AddOnce(onChoiceYesCallback);

        messagePanel.Show(ui, () =>
        {
            if (navigationTracker != null)
            {
                navigationTracker.haltNavigation = originalHaltNavigationFlag;
            }
        });
    }
}
