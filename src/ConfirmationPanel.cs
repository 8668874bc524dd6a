/*
 * Drives a confirmation dialog that registers itself on its GUI entity and fills its icon and
 * localized message from a MessageUIInfo. It also turns two UI input commands into presses of its
 * accept and decline buttons. Show rebuilds the decline prompt before the base Show runs, then
 * plays the appear sound. HideOutro plays the disappear sound once the base outro has started.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Rewired;
using Entitas;
using Entitas.CodeGeneration.Attributes;

using ProjectStar.Localization;

public class ConfirmationPanel : UIPanelDynamicData<MessageUIInfo>
{
    [Header(" [ References ] ")]
    public TextMeshProUGUI content;
    public Image displayIcon;

    public TextMeshProUGUI declineBtnPrompt;
    /// <summary>
    /// Only read, never overwritten, so every Show starts again from the raw tag and converts it
    /// for the player who is interacting at that moment.
    /// </summary>
    private string declineBtnPromptInputRichTextTagCache = "<BTN_UICANCEL>";

    public UIButton acceptButton;
    public UIButton declineButton;

    [Header(" [ Feedback ] ")]
    [SerializeField] private SoundData appearSfx;
    [SerializeField] private SoundData disappearSfx;

    protected override void Link(GUIEntity entity)
    {
        base.Link(entity);
        GetLinkedEntity().AddConfirmationPanel(this);
    }

    protected override void OnDisplayDataSet()
    {
        // With no sprite the icon object is hidden, but it is still assigned and resized, so a
        // later message with a sprite shows at that sprite's native size.
        displayIcon.gameObject.SetActive(cachedDisplayData.displaySprite != null);
        displayIcon.sprite = cachedDisplayData.displaySprite;
        displayIcon.SetNativeSize();

        // The translated text is used when the ID resolves, and otherwise the raw content string.
        content.text = LocalizationTools.TranslateOrDefault(cachedDisplayData.contentMessage.translateID,
            cachedDisplayData.contentMessage.content);
    }

    public override void Show(MessageUIInfo displayData, Action completionCallback = null)
    {
        if (declineBtnPrompt != null)
        {
            // Rebuilt on each Show so the prompt shows the glyph for the current interactor's
            // controller, not the one from an earlier showing.
            var currentPlayerId = GetInteractorID();
            declineBtnPrompt.text = RichTextSpriteHelper.ReplaceRichTextSpriteTags(declineBtnPromptInputRichTextTagCache, currentPlayerId);
        }

        base.Show(displayData, completionCallback);

        Contexts.sharedInstance.audio.PlaySound(appearSfx);
    }

    protected override void HideOutro(Action onOutroComplete = null)
    {
        base.HideOutro(onOutroComplete);
        
        Contexts.sharedInstance.audio.PlaySound(disappearSfx);
    }

    public override void OnUICommand(GUIEntity entity, bool negativeInput, int inputTypeID, GameEntity player, bool isMouseInput, bool repeating)
    {
        // The cursor is hidden for any command, including ones ignored below.
        Contexts.sharedInstance.input.HideCursor();
        
        base.OnUICommand(entity, negativeInput, inputTypeID, player, isMouseInput, repeating);

        // Base handling has already run, so only the button routing is skipped while the panel
        // animates or the input is a held repeat.
        if (isAnimating || repeating) { return; }

        int playerID = player.playerId.value;

        // Input type 14 confirms through the accept button and 15 through the decline button, and
        // any other ID does nothing here.
        switch (inputTypeID)
        {
            case 14:
                acceptButton.SelectConfirm(playerID, isMouseInput);
                break;
            case 15:
                declineButton.SelectConfirm(playerID, isMouseInput);
                break;
        }
    }
}
