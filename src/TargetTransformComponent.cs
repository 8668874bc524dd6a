/*
 * Component in the Combat and Game contexts referencing a Unity Transform.
 */
using UnityEngine;
using Entitas;

[Combat, Game]
public class TargetTransformComponent : IComponent
{
    public Transform value;
}
