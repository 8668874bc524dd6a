using UnityEngine;

namespace Gardaro
{
    /// <summary>
    /// One instance of T per game: the one already in the loaded scenes, or else one created on a
    /// new GameObject the first time Instance is read, which scene loads leave in place. A second
    /// copy that wakes up later removes itself.
    /// </summary>
    public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                // A destroyed instance compares as null, so it is looked up or created again.
                if (_instance == null)
                {
                    _instance = FindObjectOfType<T>();
                    if (_instance == null)
                    {
                        _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                        DontDestroyOnLoad(_instance.gameObject);
                    }
                }
                return _instance;
            }
        }

        protected virtual void Awake()
        {
            if (_instance == null)
            {
                _instance = this as T;
            }
            else if (_instance != this)
            {
                Destroy(this);
            }
        }
    }
}
