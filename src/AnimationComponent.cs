/*
 * Game component holding a reference to a Unity Animation component.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Game]
public class AnimationComponent : IComponent
{
    public Animation value;
}
