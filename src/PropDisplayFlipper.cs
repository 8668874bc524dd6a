/*
 * Only holds a shadow Transform reference, assigned in the Inspector.
 */
using UnityEngine;
public class PropDisplayFlipper : MonoBehaviour
{
    [SerializeField]
    public Transform shadowTransform;
}
