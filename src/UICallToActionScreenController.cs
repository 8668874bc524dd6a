/*
 * Drives the controller panel behind the call-to-action screen. Show clears the input stack,
 * pushes the UI state, turns on single-player UI mode, the title background, the title music and
 * the key art. Exit reverses this: it leaves single-player mode, halts navigation, fades out the
 * music and fades the screen to black. Only once the fade finishes does it return to the splash
 * screen and hide the panel.
 */
using DG.Tweening;
using Entitas;
using Gardaro;
using UnityEngine;
using ProjectStar;

public class UICallToActionScreenController : UIControllerPanel
{
    public float fadeToBlackDuration = 1.0f;
    public GameObject keyArt;

    protected override void Awake()
    {
        base.Awake();
        Contexts.sharedInstance.gUI.ReplaceCallToActionPreorderPanel(this);

        navigationTracker.haltNavigation = true;
    }

    public override void Show(UIButton activateBtn)
    {
        // Clearing the stack first leaves UI as the only input state, and Exit pops it again.
        Contexts.sharedInstance.input.inputStack.value.Clear();
        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
        Contexts.sharedInstance.gUI.isSinglePlayerUIInteractionMode = true;

        // The background only exists in the context after TitleBackgroundReference.Awake has
        // registered itself. Enabling it runs its OnEnable, which turns on the animation, the
        // compass and the canvas.
        if (Contexts.sharedInstance.gUI.hasSplashTitleBackground)
        {
            Contexts.sharedInstance.gUI.splashTitleBackground.value.enabled = true;
        }

        // Play the Title Music
        Contexts.sharedInstance.audio.PlayAudio(AudioCommand.Set, AudioType.Music, AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.title, fadeToBlackDuration);
        UIContextExtensions.ShowCursorAccordingToLastControllerUsed();
        keyArt.gameObject.SetActive(true);
        base.Show(activateBtn);
    }

    public override void Exit()
    {
        base.Exit();

        Contexts.sharedInstance.gUI.isSinglePlayerUIInteractionMode = false;

        navigationTracker.haltNavigation = true;

        //Fade out music
        Contexts.sharedInstance.audio.StopAudio(AudioType.Music, 0.5f);

        // Fade out overlay
        if (Contexts.sharedInstance.gUI.screenEffectCanvasEntity.canvas.value.TryGetComponent(out ScreenEffectCanvasBehaviour screenEffectCanvas))
        {
            // The scene change, key-art hiding, Hide and the hide event all wait in this callback
            // until the overlay reaches full black over fadeToBlackDuration. If the canvas has no
            // ScreenEffectCanvasBehaviour, this block is skipped.
            screenEffectCanvas.FadeOverlay(Color.black, fadeToBlackDuration, 0.0f, 1.0f, () =>
            {
                GlobalVisualConfig roomVisualConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig;
                SceneManagementHelper.ExitToSplashScreen(roomVisualConfig.endGameToMainMenuIntroTransition, roomVisualConfig.endGameToSplashLogoOutroTransition);
                keyArt.gameObject.SetActive(false);
                Hide();
                onPanelHide?.Dispatch();
            });
        }

        // The pop runs straight away, before the fade callback fires.
        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.UI);
    }
}
