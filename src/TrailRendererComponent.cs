/*
 * Game component referencing a Unity TrailRenderer in its value field.
 */
using UnityEngine;
using Entitas;

[Game]
public class TrailRendererComponent : IComponent
{
    public TrailRenderer value;
}
