using UnityEngine;

// Used for holding onto prefab references (e.g. telegraph objects)
public class GameObjectRetainerBehaviour : MonoBehaviour, IRetainGameObject
{
}
