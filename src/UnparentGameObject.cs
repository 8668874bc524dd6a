/*
 * Moves its object to the scene root on start and on each enable.
 */
using UnityEngine;

public class UnparentGameObject : MonoBehaviour
{
    private void Start()
    {
        gameObject.transform.parent = null;
    }

    private void OnEnable()
    {
        Start();
    }
}
