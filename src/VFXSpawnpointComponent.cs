/*
 * Game component referencing a Unity Transform in its value field.
 */
using UnityEngine;
using Entitas;

[Game]
public class VFXSpawnpointComponent : IComponent
{
    public Transform value;
}
