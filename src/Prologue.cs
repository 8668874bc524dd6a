/*
 * Plays the prologue through a screen-effect entity that calls back when done, then loads the next
 * scene additively and unloads the prologue scene by its path.
 */
using UnityEngine.AddressableAssets;
using UnityEngine.SceneManagement;

public class Prologue : UnityEngine.MonoBehaviour
{
    public ScreenEffectPlayer prologue;
    public AssetReference nextScene;

    public string prologueScenePath;

    private void Start()
    {
        Contexts.sharedInstance.game.CreateScreenEffectPlayerEntity(prologue.name, OnPrologueCompleted);
    }

    private void OnPrologueCompleted()
    {
        nextScene.LoadSceneAsync(LoadSceneMode.Additive).Completed += OnNextSceneLoadCompleted;
    }

    private void OnNextSceneLoadCompleted(UnityEngine.ResourceManagement.AsyncOperations.AsyncOperationHandle<UnityEngine.ResourceManagement.ResourceProviders.SceneInstance> obj)
    {
        obj.Completed -= OnNextSceneLoadCompleted;
        // This runs only after the additive load has completed, so both scenes are loaded for a
        // short time.
        SceneManager.UnloadSceneAsync(prologueScenePath);
    }
}
