/*
 * Stores one Vector3 position per Game entity.
 */
using Entitas;
using UnityEngine;

[Game]
public class InitialPositionComponent : IComponent {
    public Vector3 value;
}
