/*
 * Shows a fill indicator over a puzzle piece in world space, fading it in once that piece has been
 * interacted with. Link adds the rect transform, the world anchor's canvas and this component to
 * the GUI entity. Init records the answer and piece entities as the owner, places the UI at the
 * piece position plus offSet, and starts it transparent. UpdateProgress sets the fill and shows
 * the UI only when the owner's piece has an interacted count above zero. Hide fades the UI out,
 * then marks its entity destroyed.
 */
using Entitas;
using Entitas.Unity;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Sigtrap.Relays;
using Gardaro;
using TMPro;

namespace ProjectStar {
  public class WorldPuzzlePieceUI : EntitasMono<GUIEntity, GUIContext>, ProjectStar.IPoolable,IPoolableOnDead {
    public RectTransform rectTransform;
    public Vector3 offSet = new Vector3(0,0,0);
    public CanvasGroup canvasGroup;
    public Image indicator;

    Relay _onReturnToPoolRelay = new Relay();
    public Relay onReturnToPoolRelay { get { return _onReturnToPoolRelay; } }

    protected override void Link(GUIEntity entity) {
      var overlayCanvas = Contexts.sharedInstance.gUI.worldAnchorEntity.canvas.value;

      entity.AddRectTransform(rectTransform);
      entity.AddCanvas(overlayCanvas);
      entity.AddWorldPuzzlePieceUI(this);

      // Ensure rendering in game canvas
      if (overlayCanvas.TryGetComponent<WorldSpaceOverlayUI>(out var worldSpaceOverlayUI)){
        worldSpaceOverlayUI.UpdateZTestMode();
      }

      UIPanelHelper.ReparentToCanvas(gameObject);
    }

    public void UpdateProgress(float normalizedParam){
      // Image fill is clamped to the 0 to 1 range, so 0.5 fills half the indicator.
      indicator.fillAmount = normalizedParam;

      var linkEntity = GetLinkedEntity();
      if(linkEntity != null){
        if(linkEntity.hasWorldPuzzlePieceUIOwner &&
          linkEntity.worldPuzzlePieceUIOwner.puzzlePieceEntity != null &&
          linkEntity.worldPuzzlePieceUIOwner.puzzlePieceEntity.hasPuzzlePieceInteractedCount &&
          linkEntity.worldPuzzlePieceUIOwner.puzzlePieceEntity.puzzlePieceInteractedCount.value > 0){
          Show();
        }
      }
    }

    public void Init(GameEntity puzzleAnswerEntity, GameEntity puzzlePieceEntity) {
      var linkEntity = GetLinkedEntity();
      // Without a linked entity the owner and position are not set, though the UI is still made
      // transparent.
      if(linkEntity != null){
        linkEntity.ReplaceWorldPuzzlePieceUIOwner(puzzleAnswerEntity, puzzlePieceEntity);

        Vector3 puzzlePiecePosition = puzzlePieceEntity.transform.value.position;
        this.transform.position = puzzlePiecePosition + offSet;
      }

      canvasGroup.alpha = 0f;
    }

    void Show(){
      float animationDuration = 0.3f;

      // Killing running tweens first stops a pending Hide fade from completing, which would
      // otherwise destroy the entity while it is being shown.
      canvasGroup.DOKill();
      var animationSequence = canvasGroup.DOFade(1f, animationDuration);
    }

    public void Hide(){
      float animationDuration = 0.3f;

      canvasGroup.DOKill();
      canvasGroup.DOFade(0f, animationDuration).OnComplete(()=>{
        UnityEntitasHelper.MarkEntityDestroy(this.gameObject);
      });
    }

    #region "IPoolableOnDead"
    /// <summary>
    /// Kills any running fade when the pooled object dies, so a Hide completion callback cannot
    /// fire on it afterward.
    /// </summary>
    public void OnPoolDead() {
      canvasGroup.DOKill();
    }
    #endregion
  }
}
