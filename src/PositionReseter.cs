/*
 * Pins the object to its parent's origin each frame, after all Update calls have moved it.
 */
using UnityEngine;

public class PositionReseter : MonoBehaviour
{
    void LateUpdate()
    {
        transform.localPosition = Vector3.zero;
    }
}
