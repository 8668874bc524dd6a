/*
 * Boots the game by loading the main loading scene additively. Once that load completes, it hides
 * the placeholder camera and loads the first scene in Single mode, which unloads every scene
 * loaded so far.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AddressableAssets;
using UnityEngine.SceneManagement;
using UnityEngine.ResourceManagement.AsyncOperations;

public class InitializeAddressableScenes : MonoBehaviour
{
    public string firstSceneAddress;
    public string mainLoadingSceneAddress;

    public Camera dummyCamera;

    private void Awake()
    {
        Addressables.LoadSceneAsync(mainLoadingSceneAddress, LoadSceneMode.Additive, true, 100).Completed += OnMainLoadingSceneLoaded;
    }

    private void OnMainLoadingSceneLoaded(AsyncOperationHandle<UnityEngine.ResourceManagement.ResourceProviders.SceneInstance> handle)
    {
        handle.Completed -= OnMainLoadingSceneLoaded;

        dummyCamera.gameObject.SetActive(false);

        Addressables.LoadSceneAsync(firstSceneAddress, LoadSceneMode.Single, true, 100);
    }

    #region Save Code for Waiting for Prewarming
    /// <summary>
    /// Mutes audio and waits frame by frame until the inventory panel, if one exists, finishes
    /// prewarming, then loads the first scene additively. When that load completes, the handler
    /// hides the camera and unloads the active scene, which an additive load leaves unchanged.
    /// </summary>
    private System.Collections.IEnumerator WaitForPrewarmRoutine()
    {
        AudioHelper.MuteAllAudio = true;

        yield return null;

        UnityEngine.Debug.Log("Waiting on Inventory Prewarm....");

        if (Contexts.sharedInstance.gUI.hasInventoryPanel)
        {
            while (!Contexts.sharedInstance.gUI.inventoryPanel.value.prewarmCompleted)
            {
                yield return null;
            }
        }

        yield return null;

        UnityEngine.Debug.Log("Inventory Prewarm Completed");

        AudioHelper.MuteAllAudio = false;

        Addressables.LoadSceneAsync(firstSceneAddress, LoadSceneMode.Additive, true, 100).Completed += OnFirstSceneAddressLoaded;
    }

    private void OnFirstSceneAddressLoaded(AsyncOperationHandle<UnityEngine.ResourceManagement.ResourceProviders.SceneInstance> obj)
    {
        obj.Completed -= OnFirstSceneAddressLoaded;

        dummyCamera.gameObject.SetActive(false);

        SceneManager.UnloadSceneAsync(SceneManager.GetActiveScene());
    }
    #endregion
}
