/*
 * On Awake, covers the synchronous instantiation of the main prefab with a black fade and the
 * loading effect, then removes both, hides this object and additively loads the next addressable
 * scene.
 */
using UnityEngine;
using UnityEngine.AddressableAssets;

public class MainLoadingScene : MonoBehaviour
{
    public GameObject mainPrefabRef;
    public AssetReference nextScene;
    void Awake()
    {
        if (Contexts.sharedInstance.gUI.screenEffectCanvasEntity.canvas.value.TryGetComponent(out ScreenEffectCanvasBehaviour screenEffectCanvas))
        {
            screenEffectCanvas.FadeOverlay(Color.black, 0, 1f);
        }
        
        GameConfig.Instance.globalVisualConfig.loadingScreenEffect.Play();
        Instantiate(mainPrefabRef);
        
        // The out variable is still in scope here and is null when the canvas lacked the
        // component, so a restore only follows a fade.
        if (screenEffectCanvas)
        {
            screenEffectCanvas.RestoreFadeOverlay();
        }
        
        GameConfig.Instance.globalVisualConfig.loadingScreenEffect.ResetEffect();
        gameObject.SetActive(false);
        nextScene.LoadSceneAsync(UnityEngine.SceneManagement.LoadSceneMode.Additive);
    }
}
