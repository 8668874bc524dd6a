/*
 * Carries one FloatTransitionType value on a Game entity.
 */
using Entitas;
using UnityEngine;

[Game]
public class FloatTransitionEventComponent : IComponent {
    public FloatTransitionType transitionType;
}
