/*
 * At startup, loads the "Rewired Input Manager" prefab through Addressables, instantiates it and
 * keeps the instance alive across scene loads.
 */
using Entitas;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

public class InitializeRewiredInputManager : IInitializeSystem
{
    public InitializeRewiredInputManager(Contexts contexts)
    {
    }

    public void Initialize()
    {
        AsyncOperationHandle<GameObject> handle =
            Addressables.LoadAssetAsync<GameObject>("Rewired Input Manager");
        // WaitForCompletion makes the load synchronous, so Result is ready on the next line.
        handle.WaitForCompletion();
        Object.DontDestroyOnLoad(Object.Instantiate(handle.Result));
    }
}
