/*
 * Displays an Npc's dialogue in a speech box on the screen-overlay dialogue canvas, pinned above
 * or below the speaker's head and typed out line by line. Link puts the panel's entity on that
 * canvas and registers the panel. Once display data is set, OnDisplayDataSet attaches the entity
 * to the speaker with a height offset, orients the tail and primes the text; Show then plays a
 * sound and re-pivots the box a frame later. ShowNextStep types each line. AdvanceByInput skips
 * the typing or moves to the next step, and once every line is shown with two or more choices
 * present it turns input into a choice. Cleanup marks the speaker's game entity and the panel's
 * own entity destroyed and drops the cached data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Entitas;
using DG.Tweening;
using Gardaro;

namespace ProjectStar
{

  /// <summary>
  /// Shows the dialgoue talkings from various Npcs within the gameWorld.
  /// Comparing to a different panel TextDialogue that displays broader, more
  /// generalized texts such as narrator's narrations or other global texts.
  /// 
  /// This one will stay attached to a speaking Npc's head and follow the Npc
  /// until the text is gone.
  /// </summary>
  public class WorldDialogueFocusPanel : UIPanelDynamicData<DialogueInfo>, IPoolable
  {
    public TextMeshVibrateEffect vibrateEffect;
    public TextMeshProUGUI content;
    public TextMeshProUGUI speakerName;

    [Tooltip("dialogue tail, deafult for left side screen characters")]
    public GameObject topTail;
    public GameObject bottomTail;

    public RectTransform dialoguePanelRoot;
    public RectTransform textPanelLayout;
    public PageArrow pageArrow;

    public GameObject dialogueChoiceDisplayRoot;
    public List<DialogueChoiceDisplay> dialogueChoiceDisplayTable = new List<DialogueChoiceDisplay>();
    public SoundData appearSfx;
    public SoundData disappearSfx;

    /// <summary>
    /// Half the top tail's height, cached in Awake; OrientateTextBoxPivotRoutine passes it as the
    /// offset from the tail tip, negated when the top tail is the active one.
    /// </summary>
    float tailHeight;

    Relay _onReturnToPoolRelay = new Relay();
    public Relay onReturnToPoolRelay { get { return _onReturnToPoolRelay; } }

    void Awake()
    {
      tailHeight = topTail.GetComponent<RectTransform>().sizeDelta.y * 0.5f;
      // Vibration stays off until a line sets textVibrationEffect in ShowNextStep.
      vibrateEffect.enabled = false;
    }

    protected override void Link(GUIEntity entity)
    {
      base.Link(entity);

      var linkEntity = GetLinkedEntity();

      // The box lives on the screen-overlay canvas rather than in world space, so OnDisplayDataSet
      // projects the speaker's position to get its screen point.
      var overlayCanvas = Contexts.sharedInstance.gUI.screenDialogueCanvas.value;
      linkEntity.AddCanvas(overlayCanvas);

      UIPanelHelper.ReparentToCanvas(gameObject);
      linkEntity.AddWorldDialogueFocusPanel(this);
    }

    protected override void OnDisplayDataSet()
    {
      // Nothing is set up unless the GameObject is linked to a GUI entity, so Link has to have run
      // before the data is set.
      var entity = UnityEntitasHelper.GetSpecificEntity<GUIEntity>(gameObject);

      if (entity != null)
      {
        // OrientateTail decides which tail is active, and the offset choice below reads that
        // result, so this call has to come first.
        UIPanelHelper.OrientateTail(cachedDisplayData.attachedHeight, bottomTail, topTail, cachedDisplayData.speakerGO.transform);

        var uiConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.UIInfoConfig;
        // An active top tail means the box sits below the speaker, so the below-character offset
        // applies; otherwise the above one does. For example, with attachedHeight 2 and an offset
        // of 0.5, the entity follows the speaker 2.5 units up.
        float heightOffset = topTail.gameObject.activeInHierarchy ?
          uiConfig.focusDialoguePanelBelowCharacterHeightOffset :
          uiConfig.focusDialoguePanelAboveCharacterHeightOffset;

        float attachHeight = cachedDisplayData.attachedHeight + heightOffset;
        Vector3 displayOffset = new Vector3(0, attachHeight, 0);

        entity.ReplacePositionAttach(cachedDisplayData.speakerGO.transform, displayOffset);

        if (entity.hasRectTransform)
        {
          // Projects the attach point through the main camera so the box is placed at the
          // speaker's screen point as soon as the data is set.
          var point = Contexts.sharedInstance.view.cameraRoot.value.mainCam.WorldToScreenPoint(cachedDisplayData.speakerGO.transform.position + displayOffset);
          entity.rectTransform.value.position = point;
        }

        content.text = cachedDisplayData.GetContentStep(currDisplayStep);
        content.maxVisibleCharacters = 0;

        speakerName.text = cachedDisplayData.speakerName;
        speakerName.color = cachedDisplayData.speakerNameColor;

        // The text is made fully visible but transparent and its mesh is rebuilt, so the layout
        // can size the box before ShowNextStep sets alpha back to 1 and types the first line.
        content.alpha = 0f;
        vibrateEffect.enabled = false;

        content.text = cachedDisplayData.GetContentStep(0);
        content.maxVisibleCharacters = content.text.Length;
        content.ForceMeshUpdate();

        // Dialogue choice hide for the intro phase
        dialogueChoiceDisplayRoot.gameObject.SetActive(false);

        // Every choice slot gets its prompt sprite tags filled in for the current interactor,
        // including slots that ShowDialogueChoices later hides.
        if (HasDialogueChoices())
        {
          // Initialise placehotder sprite tag for choice buttons
          for (int i = 0; i < dialogueChoiceDisplayTable.Count; i++)
          {
            var choiceDisplay = dialogueChoiceDisplayTable[i];
            var interactorID = GetInteractorID();
            choiceDisplay.buttonPrompt.text = RichTextSpriteHelper.ReplaceRichTextSpriteTags(choiceDisplay.choiceRichTextTag, interactorID);
          }
        }
      }
    }

    /// <summary>
    /// Hides every slot, then enables one slot per data choice in order. The table needs at least
    /// as many slots as there are choices, because slot i is indexed directly.
    /// </summary>
    void ShowDialogueChoices()
    {
      if (HasDialogueChoices())
      {
        dialogueChoiceDisplayRoot.gameObject.SetActive(true);

        dialogueChoiceDisplayTable.ForEach(item => item.displayRoot.SetActive(false));

        for (int i = 0; i < cachedDisplayData.dialogueChoices.Length; i++)
        {
          DialogueChoiceDisplay choiceDisplay = dialogueChoiceDisplayTable[i];
          choiceDisplay.displayRoot.SetActive(true);
          choiceDisplay.content.text = cachedDisplayData.dialogueChoices[i].displayMessage.content;
        }
      }
    }

    public override void Show(DialogueInfo displayData, Action completionCallback = null)
    {
      base.Show(displayData, completionCallback);

      // Add delay to re-calibrate text box after disabling / end of Frame
      StartCoroutine(OrientateTextBoxPivotRoutine());

      var audio = Contexts.sharedInstance.audio;
      audio.PlaySound(appearSfx);
    }


    IEnumerator OrientateTextBoxPivotRoutine()
    {
      yield return null;

      var uiConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.UIInfoConfig;

      // The offset from the tail tip is positive with the bottom tail and negative with the top
      // tail, so the pivot shift flips with the side the tail is on.
      var heightOffsetFromTailTip = tailHeight;
      if (topTail.gameObject.activeInHierarchy)
      {
        heightOffsetFromTailTip = -tailHeight;
      }

      // layout reconstruct to adjust black void line between textbox and tail
      UIPanelHelper.OrientateTextBoxPivot(cachedDisplayData.attachedHeight, dialoguePanelRoot, textPanelLayout, heightOffsetFromTailTip);
    }

    protected override void HideOutro(Action onOutroComplete = null)
    {
      pageArrow.Hide(true);

      var audioContext = Contexts.sharedInstance.audio;
      audioContext.PlaySound(disappearSfx);
      base.HideOutro(onOutroComplete);
    }

    protected override void ShowNextStep()
    {
      // Past the last line, the choices show and wait for one to be picked.
      if (HasShownAllContent())
      {
        ShowDialogueChoices();
        return;
      }

      // Each line starts with vibration off and the page arrow hidden; vibration comes back only
      // if this line's textVibrationEffect is set.
      vibrateEffect.enabled = false;

      pageArrow.Hide(false);
      content.alpha = 1f;
      content.text = cachedDisplayData.GetContentStep(currDisplayStep);

      var nextLine = cachedDisplayData.GetLine(currDisplayStep);
      content.maxVisibleCharacters = content.text.Length;

      if (nextLine.textVibrationEffect)
      {
        vibrateEffect.enabled = true;
      }

      // Typing runs over the line's duration with a 0.13 character interval, using the speaker's
      // beep voice. When it ends, the page arrow shows and ShowNextStepCompleted is called.
      float characterIntervalSpeed = 0.13f;
      UIPanelHelper.AnimateTypewriterText(this, content, nextLine.duration, characterIntervalSpeed, () =>
      {
        pageArrow.Show(() =>
        {

        });

        ShowNextStepCompleted();
      }, cachedDisplayData.dialogBeepVoice);

    }

    /// <summary>
    /// Lets input IDs 64 and 65 through only after all lines are shown and two or more choices
    /// exist; AdvanceByInput then treats them as choice picks.
    /// </summary>
    protected override bool AdditionalAdvanceByInputCommandValidate(int inputTypeID)
    {
      return HasShownAllContent() && HasDialogueChoices() && (inputTypeID == 64 || inputTypeID == 65);
    }

    protected override void AdvanceByInput(int inputTypeID)
    {
      if (HasShownAllContent() && HasDialogueChoices())
      {
        ValidateDialogueChoiceInput(inputTypeID);
      }
      else
      {
        // Give chance for choices display
        content.text = cachedDisplayData.GetContentStep(currDisplayStep);

        // When the skip helper reports its flag true, the arrow is hidden and the next step
        // begins; otherwise the arrow is shown and the current line stays.
        UIPanelHelper.TrySkipAnimateTypewriterText(this, content, out var longerThenCurrentContentVisibilityMaxCharCount);
        if (longerThenCurrentContentVisibilityMaxCharCount)
        {
          pageArrow.Hide(true);
          AdvanceStep();
        }
        else
        {
          pageArrow.Show(null);
        }
      }
    }

    void OnValidateDialogueChoiceInputSuccess()
    {
       CompletePresentation(true);
    }

    /// <summary>
    /// IDs 64 and 65 record Choice_0 or Choice_1 in the GUI context and return true. The panel
    /// completes only after that slot's chosen animation ends. Any other ID does nothing and
    /// returns false.
    /// </summary>
    bool ValidateDialogueChoiceInput(int inputTypeID)
    {
      bool validationPass = false;

      switch (inputTypeID)
      {
        case 64:
          validationPass = true;
          Contexts.sharedInstance.gUI.ReplaceDialogueChoice(DialogueChoiceType.Choice_0);
          dialogueChoiceDisplayTable[0].PlayChosenAnim(OnValidateDialogueChoiceInputSuccess);
          break;
        case 65:
          validationPass = true;
          Contexts.sharedInstance.gUI.ReplaceDialogueChoice(DialogueChoiceType.Choice_1);
          dialogueChoiceDisplayTable[1].PlayChosenAnim(OnValidateDialogueChoiceInputSuccess);
          break;
      }

      return validationPass;
    }

    protected override bool IsCompleted()
    {
      var hasShownAllContent = HasShownAllContent();
      // With choices, only a picked choice completes the panel.
      return hasShownAllContent && (cachedDisplayData == null || !HasDialogueChoices());
    }

    /// <summary>
    /// Null data or a null content table count as fully shown, so IsCompleted treats a panel with
    /// nothing to show as done.
    /// </summary>
    bool HasShownAllContent()
    {
      return
      cachedDisplayData == null ||
      cachedDisplayData.contentTable == null ||
      currDisplayStep >= cachedDisplayData.contentTable.Length;
    }

    bool HasDialogueChoices()
    {
      // One entry counts as no choice; two or more are needed. dialogueChoices is read without a
      // null check, so the data and its choice array must both be set.
      return cachedDisplayData.dialogueChoices.Length > 1;
    }

    protected override void Cleanup()
    {
      if (cachedDisplayData != null && cachedDisplayData.speakerGO != null && cachedDisplayData.speakerGO != null)
      {
        // Searches the speaker object and its children for the speaker component, then marks the
        // game entity found for it as destroyed, before base cleanup runs.
        var dialogueSpeaker = cachedDisplayData.speakerGO.GetComponentInChildren<IDialogueSpeaker>();

        if (dialogueSpeaker != null)
        {
          var gameEntity = Contexts.sharedInstance.game.GetEntityWithDialogueSpeaker(dialogueSpeaker);
          if (gameEntity != null)
          {
            gameEntity.isDestroyed = true;
          }
        }
      }

      base.Cleanup();
      
      // There is edge-case where this might have already marked destroyed in base.Cleanup()
      UnityEntitasHelper.MarkEntityDestroy(gameObject);
      vibrateEffect.enabled = false;
      // With the data cleared, HasShownAllContent and IsCompleted report true until new data is
      // set.
      cachedDisplayData = null;

      pageArrow.Hide(false);
    }

  }
}
