/*
 * Shows an Npc's dialogue as a world-space speech bubble at the speaker's attached height, turned
 * every frame to match the main camera's rotation. Link places it on the world dialogue canvas and
 * sets that canvas's graphics to pass the depth test always. OnDisplayDataSet anchors the bubble
 * to the speaker and shows the first line. ShowNextStep swaps in each line with its vibration
 * flag, GetStepDuration returns that line's duration, and IsCompleted reports done once the step
 * passes the last content entry. Cleanup marks the speaker's game entity and this panel's entity
 * destroyed.
 */
using System;
using Sigtrap.Relays;
using UnityEngine;
using DG.Tweening;
using Gardaro;
using TMPro;
using Entitas;

namespace ProjectStar
{
  public class WorldDialoguePanel : UIPanelDynamicData<DialogueInfo>, IPoolable
  {
    public TextMeshProUGUI content;
    public TextMeshVibrateEffect vibrateEffect;

    [HeaderAttribute("Audio")]
    public SoundData appearSfx;
    public SoundData disappearSfx;

    [Tooltip("dialogue tail, deafult for left side screen characters")]
    public GameObject topTail;
    public GameObject bottomTail;

    Relay _onReturnToPoolRelay = new Relay();
    public Relay onReturnToPoolRelay { get { return _onReturnToPoolRelay; } }

    void Update()
    {
      // Copying the camera rotation every frame keeps the bubble facing the camera.
      OrientateToCameraRotation();
    }

    void OrientateToCameraRotation()
    {
      var cam = Contexts.sharedInstance.view.cameraRoot.value.mainCam;
      transform.rotation = cam.transform.rotation;
    }

    protected override void Link(GUIEntity entity)
    {
      base.Link(entity);

      var gUIContext = Contexts.sharedInstance.gUI;

      var linkEntity = GetLinkedEntity();

      var worldDialogueCanvas = gUIContext.worldDialogueCanvas.value;
      linkEntity.AddCanvas(worldDialogueCanvas);
      // Make this moving together with an object
      linkEntity.AddWorldDialoguePanel(this);

      // Ensure rendering in game canvas
      if (worldDialogueCanvas.TryGetComponent<WorldSpaceOverlayUI>(out var worldSpaceOverlayUI))
      {
        worldSpaceOverlayUI.UpdateZTestMode();
      }

      UIPanelHelper.ReparentToCanvas(gameObject);
    }

    protected override void OnDisplayDataSet()
    {
      var entity = UnityEntitasHelper.GetSpecificEntity<GUIEntity>(gameObject);

      if (entity != null)
      {
        UIPanelHelper.OrientateTail(cachedDisplayData.attachedHeight, bottomTail, topTail, cachedDisplayData.speakerGO.transform);

        // The offset is just attachedHeight; for example, 1.8 puts the bubble 1.8 units above the
        // speaker's pivot. The canvas is in world space, so the position is set directly with no
        // camera projection.
        Vector3 displayOffset = new Vector3(0, cachedDisplayData.attachedHeight, 0);
        entity.ReplacePositionAttach(cachedDisplayData.speakerGO.transform, displayOffset);

        if (entity.hasRectTransform)
        {
          entity.rectTransform.value.position = cachedDisplayData.speakerGO.transform.position + displayOffset;
        }
      }

      // Runs even without a linked entity; the step 0 text and vibration are set and the mesh
      // rebuilt so the bubble sizes to the first line.
      content.text = cachedDisplayData.GetContentStep(0);
      Line nextLine = cachedDisplayData.GetLine(0);

      // A missing first line leaves vibration off.
      vibrateEffect.enabled = nextLine != null && nextLine.textVibrationEffect;
      content.ForceMeshUpdate();
    }

    public override void Show(DialogueInfo displayData, Action completionCallback = null)
    {
      base.Show(displayData, completionCallback);

      var audio = Contexts.sharedInstance.audio;
      audio.PlaySound(appearSfx);
    }

    protected override void HideOutro(Action onOutroComplete = null)
    {
      // Scale is reset to 1 before tweening to 0 over 0.4 seconds with an InBack ease, so the
      // shrink always starts from full size.
      float animateScaleOutDuration = 0.4f;
      transform.localScale = new Vector3(1, 1, 1);
      transform.DOScale(0, animateScaleOutDuration).SetEase(Ease.InBack);

      var audioContext = Contexts.sharedInstance.audio;
      audioContext.PlaySound(disappearSfx);
      base.HideOutro(onOutroComplete);
    }

    protected override void ShowNextStep()
    {
      // If the current step has no line, the previous text stays but vibration is off.
      base.ShowNextStep();

      vibrateEffect.enabled = false;

      Line nextLine = cachedDisplayData.GetLine(currDisplayStep);
      if (nextLine != null)
      {
        content.text = cachedDisplayData.GetContentStep(currDisplayStep);

        if (nextLine.textVibrationEffect)
        {
          vibrateEffect.enabled = true;
        }
      }
    }

    /// <summary>
    /// Falls back to the base duration when there is no data or no line for the current step.
    /// </summary>
    protected override float GetStepDuration()
    {
      if (cachedDisplayData != null)
      {
        Line nextLine = cachedDisplayData.GetLine(currDisplayStep);

        if (nextLine != null)
        {
          return nextLine.duration;
        }
      }

      return base.GetStepDuration();
    }

    protected override bool IsCompleted()
    {
      return cachedDisplayData == null ||
      cachedDisplayData.contentTable == null ||
      currDisplayStep >= cachedDisplayData.contentTable.Length;
    }

    protected override void Cleanup()
    {
      if (cachedDisplayData != null && cachedDisplayData.speakerGO != null && cachedDisplayData.speakerGO != null)
      {
        // Searches the speaker and its children for the speaker component and marks its game
        // entity destroyed before base cleanup runs.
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

      UnityEntitasHelper.MarkEntityDestroy(gameObject);
      vibrateEffect.enabled = false;
      // With the data cleared, IsCompleted reports true until new data arrives.
      cachedDisplayData = null;
    }
  }
}
