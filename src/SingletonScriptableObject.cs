using UnityEngine;

/// <summary>
/// Lazily loads the asset of type T that Resources holds under the type name, and keeps it.
/// </summary>
public abstract class SingletonScriptableObject<T> : ScriptableObject where T : ScriptableObject
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Resources.Load(typeof(T).Name) as T;
            }
            return _instance;
        }
    }
}
