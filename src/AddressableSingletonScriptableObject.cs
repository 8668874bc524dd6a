/*
 * Gives each derived asset type one shared instance, loaded on first access from Addressables
 * under the type's name.
 */
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

public abstract class AddressableSingletonScriptableObject<T>: ScriptableObject where T : ScriptableObject {
    private static AsyncOperationHandle<T> op;
    private static T _instance;
    public static T Instance {
        get {
            if (_instance == null) {
                op = Addressables.LoadAssetAsync<T>(typeof(T).Name);
                // Blocks the calling thread until loading finishes.
                _instance = op.WaitForCompletion();
            }
            return _instance;
        }
    }
}
