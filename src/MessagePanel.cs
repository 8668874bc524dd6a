/*
 * Message dialog driven by MessageUIInfo. When data is set, it fills in the localized text, image,
 * modifier display and button legends. Show sets up the page arrow, choice prompts and mouse-input
 * permission, then plays the appear sound. UI commands are filtered before the base handler runs,
 * and the yes-choice input raises onChoiceYesEvent, whose listeners are all removed on Cleanup.
 */
using DG.Tweening;
using ProjectStar.Localization;
using Sigtrap.Relays;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MessagePanel : UIPanelDynamicData<MessageUIInfo>
{
    public Relay onChoiceYesEvent = new Relay();

    public TextMeshProUGUI textMeshRef;
    public Image displayImage;

    public GameObject choiceRoot;
    public PageArrow pageArrow;

    public SoundData appearSfx;
    public SoundData disappearSfx;
    public List<UIButtonLegend> buttonLegends = new List<UIButtonLegend>();

    [Rewired.ActionIdProperty(typeof(RewiredConsts.Action))]
    public int choiceYesInputActionID;
    public CanvasGroup choiceYesCanvasGroup;

    public UIMewGameModifiersDisplay UIMewGameModifiersDisplayRef;

    /// <summary>
    /// Set from allowMouseInput on every Show; while false, mouse UI commands are dropped in
    /// OnUICommand.
    /// </summary>
    private bool allowForMouseInputs = true;

    protected override void Link(GUIEntity entity)
    {
        base.Link(entity);
        entity.AddMessagePanel(this);
        entity.AddScaleCache(entity.canvas.value.transform.localScale);
    }

    /// <summary>
    /// Calls only the base Link, skipping the message-panel and scale-cache components that this
    /// class's Link adds.
    /// </summary>
    protected void MessagePanelBaseLink(GUIEntity entity)
    {
        base.Link(entity);
    }

    protected override void OnDisplayDataSet()
    {
        // Visibility depends on the raw content string, not the translated result, so a message
        // with empty content stays hidden even if its translation ID has text.
        bool hasText = !string.IsNullOrEmpty(cachedDisplayData.contentMessage.content);
        textMeshRef.gameObject.SetActive(hasText);
        textMeshRef.text = LocalizationTools.TranslateOrDefault(cachedDisplayData.contentMessage.translateID, cachedDisplayData.contentMessage.content);

        // Sprite tags are replaced after translation using this panel's interactor ID, so
        // translated text can contain them too.
        textMeshRef.text = RichTextSpriteHelper.ReplaceRichTextSpriteTags(
            textMeshRef.text,
            this.GetInteractorID());

        displayImage.gameObject.SetActive(cachedDisplayData.displaySprite != null);
        displayImage.sprite = cachedDisplayData.displaySprite;
        displayImage.SetNativeSize();

        if(UIMewGameModifiersDisplayRef != null)
        {
            // The modifier display is shown only when at least one flag bit is set.
            UIMewGameModifiersDisplayRef.gameObject.SetActive((int)cachedDisplayData.mewGameFlags != 0);
            UIMewGameModifiersDisplayRef.RefreshContent(cachedDisplayData.mewGameFlags);
        }

        foreach (UIButtonLegend buttonLegend in buttonLegends)
        {
            buttonLegend.RefreshButtonPrompt(0, null);
        }
    }

    public override void Show(MessageUIInfo displayData, System.Action completionCallback = null)
    {
        base.Show(displayData, completionCallback);

        if (pageArrow != null)
        {
            // The page arrow and choice prompts exclude each other: a choice message hides the
            // arrow and activates choiceRoot.
            if (!displayData.showChoicePrompts)
            {
                pageArrow.Show();
            }
            else
            {
                pageArrow.Hide(false);
            }
        }

        if (choiceRoot != null)
        {
            choiceRoot.SetActive(displayData.showChoicePrompts);
        }

        if (choiceYesCanvasGroup != null)
        {
            choiceYesCanvasGroup.alpha = displayData.showOnlyCancelPrompt ? 0 : 1;
        }

        allowForMouseInputs = displayData.allowMouseInput;

        Contexts.sharedInstance.audio.PlaySound(appearSfx);
    }

    protected override void HideOutro(System.Action onOutroComplete = null)
    {
        base.HideOutro(onOutroComplete);

        // only play sound on closing...
        if (GetLinkedEntity().uIPanelDisplayStatus.isShowing)
        {
            Contexts.sharedInstance.audio.PlaySound(disappearSfx);
        }

        foreach (UIButtonLegend buttonLegend in buttonLegends)
        {
            // Legends stop refreshing during the outro and start again in Cleanup.
            buttonLegend.haltRefresh = true;
        }

        if (pageArrow != null)
        {
            pageArrow.Hide(true);
        }
    }

    protected override void Cleanup()
    {
        base.Cleanup();

        foreach (UIButtonLegend buttonLegend in buttonLegends)
        {
            buttonLegend.haltRefresh = false;
        }

        // Removing every yes-choice listener means code that shows the next message must subscribe
        // again.
        onChoiceYesEvent.RemoveAll();
    }

    public override void OnUICommand(GUIEntity entity, bool negativeInput, int inputTypeID, GameEntity player, bool isMouseInput, bool repeating)
    {
        // when panel is not showing, handle no inputs.
        if (!GetLinkedEntity().uIPanelDisplayStatus.isShowing
            || !advanceByInput
            || !allowInput
            || (isMouseInput && !allowForMouseInputs))
        {
            return;
        }

        // With choices shown, only the player who opened the message can answer it; with no
        // initiating player (-1), any player can.
        if (player.hasPlayerId && cachedDisplayData != null && cachedDisplayData.showChoicePrompts && cachedDisplayData.initiatorPlayerID != -1 && player.playerId.value != cachedDisplayData.initiatorPlayerID)
        {
            return;
        }

        // Repeat events never raise the yes event, so one press dispatches once, and the base
        // handler still runs afterward.
        if (cachedDisplayData != null && cachedDisplayData.showChoicePrompts && inputTypeID == choiceYesInputActionID && !repeating)
        {
            onChoiceYesEvent?.Dispatch();
        }

        base.OnUICommand(entity, negativeInput, inputTypeID, player, isMouseInput, repeating);
    }
}
