/*
 * Pairs a target Transform with a Vector3 offset, registered in the Game and GUI contexts.
 */
using Entitas;
using UnityEngine;

[Game]
[GUI]
public class PositionAttachComponent : IComponent {
    public Transform target;
    public Vector3 offset;
}
