/*
 * Game component holding a target Vector3 position and a TransitionType.
 */
using UnityEngine;
using Entitas;

[Game]
public class TransitioningComponent : IComponent
{
    public Vector3 targetPosition;
    public TransitionType transitionType;
}
