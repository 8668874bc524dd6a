using System.Collections.Generic;
using Gardaro;
using UnityEngine;
using DG.Tweening;
using Sigtrap.Relays;

public class UIScreenController : UIControllerPanel, ISceneChangeStatusListener
{
    public UIButton mouseInteractedClosePanelBtn;
    public List<UIScreen> noBackUIScreens;
    public float whiteRestoreFromPrologueDuration = 1.5f;

    private UIScreen[] allUIScreens;

    protected override void Start()
    {
        base.Start();

        if (Contexts.sharedInstance.gUI.hasSplashTitleBackground)
        {
            Contexts.sharedInstance.gUI.splashTitleBackground.value.enabled = true;
        }

        var gContext = Contexts.sharedInstance;
        var guiContext = gContext.gUI;
        var framework = Contexts.sharedInstance.framework;

        // The fade overlay is only restored when this scene was not reached through a scene change
        // command.
        if (!framework.hasChangeSceneCommand || framework.sceneCommandOwnerEntity == null)
        {
            if (Contexts.sharedInstance.gUI.screenEffectCanvasEntity.canvas.value.TryGetComponent<ScreenEffectCanvasBehaviour>(out var e))
            {
                e.RestoreFadeOverlay(whiteRestoreFromPrologueDuration);
            }
        }

        // The screen stack is emptied on each start so that screens from an earlier visit are not
        // kept.
        if (!guiContext.hasUIScreenStack)
        {
            guiContext.ReplaceUIScreenStack(new UIScreenStack());
        }
        else
        {
            guiContext.uIScreenStack.value.Clear();
        }

        if (framework.sceneCommandOwnerEntity != null)
        {
            framework.sceneCommandOwnerEntity.AddSceneChangeStatusListener(this);
        }

        var aContext = gContext.audio;
        aContext.ResetAudioStack(AudioType.Music);
        aContext.ResetAudioStack(AudioType.Ambience);
        aContext.StopAudio(AudioType.Ambience, fadeDuration: .5f);

        allUIScreens = GetComponentsInChildren<UIScreen>();
        foreach (var screen in allUIScreens)
        {
            screen.InitializeScreen();
            // The close button is hidden on screens listed in noBackUIScreens.
            screen.onPanelShow.AddListener(() => ShowCloseButton(!noBackUIScreens.Contains(screen)));
        }

        // Flip on this single player mode such that we make sure that the initial selections are singular/single selections
        // Another necessity when loading into the main menu is that we want to set the context to only receive input events from the player #1 in here.
        ControllerManager.Instance.EnableSinglePlayerMode();
        Show(null);

        UIContextExtensions.ShowCursorAccordingToLastControllerUsed();

        navigationTracker.onBacktrackNavigation.AddListener(playerIndex =>
        {
            // A back input is ignored while the close button is hidden or the options panel is
            // open.
            if (!mouseInteractedClosePanelBtn.gameObject.activeSelf) return;
            if (guiContext.optionsPanel.value.isShowing) return;
            closePanelBtn.SelectConfirm(playerIndex);
            closePanelBtn.DeselectConfirm();
        });

        mouseInteractedClosePanelBtn.OnSelectionConfirmed.AddListener(
            (btn, playerIndex) =>
            {
                closePanelBtn.SelectConfirm(playerIndex, true);
                closePanelBtn.DeselectConfirm();
                btn.DeselectConfirm();
                // The mouse button is marked as selected again after its confirm step deselects
                // it, so it keeps its highlight.
                btn.buttonState |= UIButton.ButtonState.Selected;
            });
    }

    public override void Show(UIButton activateBtn)
    {
        Contexts.sharedInstance.gUI.isSinglePlayerUIInteractionMode = true;

        var players = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId);
        foreach (var player in players)
        {
            Contexts.sharedInstance.gUI.UpdatePlayerUIButtonSelections(player.playerId.value, null);
            Contexts.sharedInstance.gUI.UpdatePlayerUIButtonSelectionConfirm(player.playerId.value, null);
        }

        // Disable single camera rendering if it's enabled
        Contexts.sharedInstance.view.cameraRoot.value.mainCam.enabled = false;

        base.Show(activateBtn);

        // Wire up message panel's on pre show & on hide - callback to update the close button display status
        var lcsgMsgPanel = Contexts.sharedInstance.gUI.messagePanel.value;
        lcsgMsgPanel.OnPreShowCompletedEvt.AddListener(SetInteractableStateMouseCloseButton);
        lcsgMsgPanel.onHideOutroCompletedEvt.AddListener(SetInteractableStateMouseCloseButton);
    }

    public void OnSceneChangeStatus(FrameworkEntity entity, SceneChangeStatus status)
    {
        var gContext = Contexts.sharedInstance.gUI;
        var framework = Contexts.sharedInstance.framework;
        var inputContext = Contexts.sharedInstance.input;

        switch (status)
        {
            default: return;

            case SceneChangeStatus.TransitIntroStart:
                StopAllCoroutines();
                Contexts.sharedInstance.input.HideCursor();
                // The back listeners are removed so that input during the transition cannot pop
                // screens.
                navigationTracker.onBacktrackNavigation.RemoveAll(keepList: true);
                Contexts.sharedInstance.gUI.isSinglePlayerUIInteractionMode = false;
                break;

            case SceneChangeStatus.TransitIntroEnd:
                // At this point, have deregistered this listener as OnSceneChangeStatus in this script because when we make push / pop / invoke / remove
                // scene commands, unless a scene command is going to put the game into a playable scene - outside play/Main menu, then the command won't get
                // deregistered automatically, this is the reason why we remove it manually.
                if (framework.sceneCommandOwnerEntity != null && framework.sceneCommandOwnerEntity.hasSceneChangeStatusListener)
                {
                    framework.sceneCommandOwnerEntity.RemoveSceneChangeStatusListener(this, removeComponentWhenEmpty: true);
                }

                SceneData buildSceneData = AddressableSingletonScriptableObject<GameConfig>.Instance.scenePortalConfig.splashScreenSceneData;
                // The splash screen scene is popped once the intro transition has finished.
                Contexts.sharedInstance.framework.CreateEntity().AddSceneCommand(SceneCommand.Pop, buildSceneData, null);

                CleanupPlayerUIButtonSelections();
                break;

            case SceneChangeStatus.TransitOutroEnd:

                // If exiting main menu and removing this screen, reset the input to UI again - so the player can still interact with any other UI Screens
                inputContext.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
                break;
        }
    }

    public override void Exit()
    {
        base.Exit();

        OptionsControllerPanel optionsPanel = Contexts.sharedInstance.gUI.optionsPanel.value;
        if (optionsPanel != null && optionsPanel.isShowing)
        {
            optionsPanel.Exit();
            return;
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        Contexts.sharedInstance.gUI.isSinglePlayerUIInteractionMode = false;

        // Unwire the message panel's on pre show & on hide - callback to update the close button display status
        var lcsgMsgPanel = Contexts.sharedInstance.gUI.messagePanel.value;
        lcsgMsgPanel.OnPreShowCompletedEvt.RemoveListener(SetInteractableStateMouseCloseButton);
        lcsgMsgPanel.onHideOutroCompletedEvt.RemoveListener(SetInteractableStateMouseCloseButton);
    }

    private void ShowCloseButton(bool show)
    {
        var closeBtn = mouseInteractedClosePanelBtn;
        var tween = closeBtn.canvasGroup.DOFade(show ? 1.0f : 0.0f, 0.15f).Pause();

        // When showing a hidden button, it is activated at alpha 0 so the fade in is visible; when
        // hiding, it is deactivated only after the fade out ends.
        if (show && !closeBtn.gameObject.activeSelf)
        {
            closeBtn.gameObject.SetActive(show);
            closeBtn.canvasGroup.alpha = 0f;
        }
        else
        {
            tween.OnComplete(() => closeBtn.gameObject.SetActive(show));
        }

        closeBtn.canvasGroup.blocksRaycasts = show;
        tween.Play();
    }

    private void SetInteractableStateMouseCloseButton()
    {
        // Mouse clicks on the close button are blocked while any UI panel entity reports that it
        // is displayed.
        var showBtn = Contexts.sharedInstance.gUI.GetEntitiesWithUIPanelDisplayStatus(true).Count <= 0;
        mouseInteractedClosePanelBtn.canvasGroup.blocksRaycasts = showBtn;
    }
}
