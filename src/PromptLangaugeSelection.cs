/*
 * Runs the first-launch language step. After a fade it either applies the saved language or shows
 * the language panel, then loads the next scene additively and unloads this scene by path. At
 * Start, input is pushed into UI state for the prompt.
 */
using System.Collections;
using Cinemachine;
using Gardaro;
using ProjectStar.Localization;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PromptLangaugeSelection : MonoBehaviour {
    [Header(" [ UI Interaction ] ")]
    private ScreenEffectCanvasBehaviour effectCanvas;
    [Header(" [ Scene Management ] ")]
    [SerializeField] private AssetReference nextScene;
    [SerializeField] private string languageSelectScenePath;

    private void Start() {
        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);

        Contexts.sharedInstance.gUI.screenEffectCanvasEntity.canvas.value.TryGetComponent(out effectCanvas);

        // Without the effect canvas component the fade callback never runs, and so neither does
        // the language step nor the scene load.
        if (effectCanvas) {
            effectCanvas.FadeOverlay(Color.black, 0f, 1f, 1f, PromptLangaugeSelectionPanel);
        }
    }

    private void PromptLangaugeSelectionPanel() {
        SaveSettingsData savedSettings = SaveGameManager.Instance.saveSettings;

        // If a language was saved, the locale is taken by the saved index and the next scene loads
        // at once. Otherwise the panel is shown, and the load waits until it has hidden.
        if (!savedSettings.HasLanguageBeenSaved()) {
            StartCoroutine(ShowLanguagePanel());
        } else {
            LocalizationTools.locale = LocalizationTools.availableLangaugeLocales[savedSettings.languageIndex];
            OnRestoreFadeOverCompleted();
        }
    }

    private IEnumerator ShowLanguagePanel() {
        yield return new WaitForSeconds(0.1f);
        LanguageControllerPanel languagePanel = Contexts.sharedInstance.gUI.languagePanel.value;
        languagePanel.Show();
        languagePanel.onPanelHideCompleted.AddOnce(() => {
            OnRestoreFadeOverCompleted();
        });
    }

    private void OnRestoreFadeOverCompleted() {
        // The additive load keeps this scene alive until the next one is ready; OnNextSceneLoaded
        // then unloads it.
        nextScene.LoadSceneAsync(LoadSceneMode.Additive)
            .Completed += OnNextSceneLoaded;
    }

    private void OnNextSceneLoaded(AsyncOperationHandle<SceneInstance> obj) {
        // Unsubscribes the handler after it has run once.
        obj.Completed -= OnNextSceneLoaded;
        SceneManager.UnloadSceneAsync(languageSelectScenePath);
    }
}
