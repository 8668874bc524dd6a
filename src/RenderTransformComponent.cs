/*
 * A Transform reference stored with an original scale Vector3.
 */
using Entitas;
using UnityEngine;

[Game]
public class RenderTransformComponent : IComponent {
    public Transform value;
    public Vector3 originalScale;
}
