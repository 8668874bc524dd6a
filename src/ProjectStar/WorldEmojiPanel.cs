/*
 * Shows an emoji icon over a speaker in world space, on the same world dialogue canvas that the
 * dialogue bubbles use. Link registers the panel on its entity and canvas and makes that canvas's
 * graphics pass the depth test always. OnDisplayDataSet attaches the entity to the speaker at the
 * given height and places it there at once. Every frame the icon copies the camera's rotation.
 * Showing and hiding play sounds, and hiding also shrinks the icon before the base outro.
 */
using System;
using Sigtrap.Relays;
using UnityEngine.UI;
using DG.Tweening;
using Gardaro;
using UnityEngine;
using Entitas;

namespace ProjectStar
{
  public class WorldEmojiPanel : UIPanelDynamicData<EmojiInfo>, IPoolable
  {
    public Image displayIcon;

    Relay _onReturnToPoolRelay = new Relay();
    public Relay onReturnToPoolRelay { get { return _onReturnToPoolRelay; } }

    [HeaderAttribute("Audio")]
    public SoundData appearSfx;
    public SoundData disappearSfx;

    protected override void Link(GUIEntity entity)
    {
      base.Link(entity);

      var gUIContext = Contexts.sharedInstance.gUI;
      var linkEntity = GetLinkedEntity();

      var worldDialogueCanvas = gUIContext.worldDialogueCanvas.value;
      linkEntity.AddCanvas(worldDialogueCanvas);
      // Make this moving together with an object
      linkEntity.AddWorldEmojiPanel(this);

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
        // Only attachedHeight is added; with 1.5, the icon sits 1.5 units above the speaker's
        // pivot and is moved there right away in world space.
        Vector3 displayOffset = new Vector3(0, cachedDisplayData.attachedHeight, 0);
        entity.ReplacePositionAttach(cachedDisplayData.speakerGO.transform, displayOffset);

        if (entity.hasRectTransform)
        {
          entity.rectTransform.value.position = cachedDisplayData.speakerGO.transform.position + displayOffset;
        }
      }
    }

    void Update()
    {
      OrientateToCameraRotation();
    }

    void OrientateToCameraRotation()
    {
      var cam = Contexts.sharedInstance.view.cameraRoot.value.mainCam;
      transform.rotation = cam.transform.rotation;
    }

    public override void Show(EmojiInfo displayData, Action completionCallback = null)
    {
      base.Show(displayData, completionCallback);
      var audio = Contexts.sharedInstance.audio;
      audio.PlaySound(appearSfx);
    }

    protected override void HideOutro(Action onOutroComplete = null)
    {
      // Scale is reset to 1, then tweened to 0 over 0.4 seconds with an InBack ease.
      float animateScaleOutDuration = 0.4f;
      transform.localScale = new Vector3(1, 1, 1);
      transform.DOScale(0, animateScaleOutDuration).SetEase(Ease.InBack);

      var audioContext = Contexts.sharedInstance.audio;
      audioContext.PlaySound(disappearSfx);
      base.HideOutro(onOutroComplete);
    }

    protected override void Cleanup()
    {
      // Unlike the dialogue panels, this leaves the speaker's game entity alone and only marks the
      // panel's own entity destroyed.
      base.Cleanup();

      UnityEntitasHelper.MarkEntityDestroy(gameObject);
      cachedDisplayData = null;
    }

    public GameObject GetCurrSpeaker()
    {
      // Returns the speaker object while data is set, and null once Cleanup has cleared it.
      if (cachedDisplayData != null)
      {
        return cachedDisplayData.speakerGO;
      }

      return null;
    }
  }
}
