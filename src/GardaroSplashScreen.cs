/*
 * Shows the splash logos, then hands off to the next scene. Start asks the screen-effect canvas
 * for a black overlay fade if it has that behaviour, stops music and ambience, and builds one
 * DOTween sequence that fades the logo group in, holds, fades it out and waits. When the sequence
 * completes, a coroutine plays the loading effect and initializes the object pool if that hasn't
 * been done yet, then loads the next scene additively. When that load finishes, the loading effect
 * is reset, this object is disabled and the splash scene is unloaded by its path.
 */
using DG.Tweening;

using System.Collections;

using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.SceneManagement;

public class GardaroSplashScreen : MonoBehaviour
{
    [SerializeField] private CanvasGroup splashImages;

    public AssetReference nextScene;
    public ScreenEffectBase loadingEffect;

    public float fadeDuration = 0.35f;
    public float displayDuration = 2f;

    [Header("Once Completed")]
    [Tooltip("Delay Duration to buffer before loading next scene")]
    public float delayDuration = 0.5f;

    [SerializeField] private string splashScreenScenePath;

    private void Start()
    {
        if (Contexts.sharedInstance.gUI.screenEffectCanvasEntity.canvas.value.TryGetComponent(out ScreenEffectCanvasBehaviour effectCanvasBehaviour))
        {
            effectCanvasBehaviour.FadeOverlay(Color.black, 0f, 1f, 1f, null, 0f);
        }
        Contexts.sharedInstance.audio.StopAudio(AudioType.Music, 0.5f);
        Contexts.sharedInstance.audio.StopAudio(AudioType.Ambience, 0.5f);
        IterateSplashLogos();
    }

    private void IterateSplashLogos()
    {
        DOTween.Sequence()
            .Append(splashImages.DOFade(1f, fadeDuration).SetEase(DOTweenExtensions.CubicBezier(0f, 0f, 0.6f, 1f)))
            .AppendInterval(displayDuration)
            .Append(splashImages.DOFade(0f, fadeDuration).SetEase(DOTweenExtensions.CubicBezier(0f, 0f, 1f, 1f)))
            .AppendInterval(delayDuration)
            .OnComplete(OnSplashImageFadedOut);
    }

    private void OnSplashImageFadedOut()
    {
        // The coroutine is started by its name as a string, so renaming WaitForLoadAnimation
        // breaks this call.
        StartCoroutine("WaitForLoadAnimation");
    }

    private IEnumerator WaitForLoadAnimation()
    {
        if (!InitializeGameObjectPool.HasPoolBeenInitialized)
        {
            loadingEffect.Play(null);
            // A realtime wait, so this half-second pause ignores Time.timeScale.
            yield return new WaitForSecondsRealtime(0.5f);
            InitializeGameObjectPool.InitializePool();
        }
        yield return null;
        nextScene.LoadSceneAsync(LoadSceneMode.Additive).Completed += OnNextSceneLoaded;
    }

    private void OnNextSceneLoaded(UnityEngine.ResourceManagement.AsyncOperations.AsyncOperationHandle<UnityEngine.ResourceManagement.ResourceProviders.SceneInstance> obj)
    {
        obj.Completed -= OnNextSceneLoaded;
        loadingEffect.ResetEffect();
        gameObject.SetActive(false);
        SceneManager.UnloadSceneAsync(splashScreenScenePath);
    }
}
