/*
 * Unloads the title scene named by GameConfig's scene data, without waiting for the unload and
 * without using the completion callback.
 */
using System;
using UnityEngine.SceneManagement;
using UnityEngine.ResourceManagement.AsyncOperations;

public class ShutdownTitleScene : ScreenEffectBase
{
    public override void Play(Action completionCallback)
    {
        SceneManager.UnloadSceneAsync(AddressableSingletonScriptableObject<GameConfig>.Instance.scenePortalConfig.titleSceneSceneData.GetSceneName());
    }
}
