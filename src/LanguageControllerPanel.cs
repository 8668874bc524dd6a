/*
 * Registers itself in the GUI context as either the credits panel or the language panel, depending
 * on isUsedForCredits. Show fades an underlay back to its inspector alpha, while Hide fades it to
 * zero. Navigation and raycasts are turned on at the start of Show but turned off only in
 * HideComplete, after the hide animation. This keeps input live while the panel animates out.
 */
using DG.Tweening;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.UI;

public class LanguageControllerPanel : UIControllerPanel
{
  [SerializeField] private Image underlayImage;

  // Internal
  private float underlayInitialAlpha;

  // External
  public CanvasGroup interactingCanvasGroup;
  public bool isUsedForCredits;

#region Unity Methods

  protected override void Awake()
  {
    base.Awake();
    var guiContext = Contexts.sharedInstance.gUI;
    if (this.isUsedForCredits)
      guiContext.ReplaceCreditsPanel(this);
    else
      guiContext.ReplaceLanguagePanel(this);
    // Setup underlay
    this.underlayInitialAlpha = this.underlayImage.color.a;

    // Each completed show arms a one-shot backtrack handler that confirms closePanelBtn for the
    // player who backtracked.
    this.onPanelShowCompleted.AddListener((() =>
    {
      // Backtrack navigation - Navigate back to language selection UI screen
      this.navigationTracker.onBacktrackNavigation.AddOnce((playerIndex) =>
      {
        // Hide nulls closePanelBtn, so a backtrack after hiding does nothing.
        if (this.closePanelBtn == null) return;
        this.closePanelBtn.SelectConfirm(playerIndex, false);
      }, false);
    }), false);
  }

#endregion

#region HUD Management via UIControlPanel

  public override void Show(UIButton activateBtn = null)
  {
    this.underlayImage.DOKill();
    // The target alpha is the underlay color's alpha captured in Awake, so the inspector value is
    // restored on every show.
    this.underlayImage.DOFade(this.underlayInitialAlpha, 0.5f);
    this.navigationTracker.haltNavigation = false;
    this.interactingCanvasGroup.blocksRaycasts = true;
    this.canvasGroup.blocksRaycasts = true;
    base.Show(activateBtn);
  }

  public override void Hide(bool playAnim = true, System.Action hideAnimCompleted = null)
  {
    base.Hide(playAnim, hideAnimCompleted);
    this.underlayImage.DOKill();
    this.underlayImage.DOFade(0f, 0.5f);
    this.navigationTracker.HideHandIcons();
    // The close button is deselected and then forgotten, so a later backtrack cannot confirm a
    // stale button.
    this.closePanelBtn?.DeselectConfirm();
    this.closePanelBtn = null;
  }

  protected override void HideComplete(System.Action hideAnimCompleted)
  {
    base.HideComplete(hideAnimCompleted);
    // Navigation halts only once the hide animation has finished.
    this.navigationTracker.haltNavigation = true;
    this.interactingCanvasGroup.blocksRaycasts = false;
    this.canvasGroup.blocksRaycasts = false;
  }

#endregion
}
