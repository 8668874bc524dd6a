/*
 * On Awake, starts an asynchronous load of the title scene's addressable scene, taken from game
 * config.
 */
using UnityEngine;
using UnityEngine.AddressableAssets;

public class InitializeSceneController : MonoBehaviour
{

    void Awake()
    {
        GameConfig.Instance.scenePortalConfig.titleSceneSceneData.GetAddressableScene().LoadSceneAsync();
    }
}
