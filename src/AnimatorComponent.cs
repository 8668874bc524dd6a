/*
 * Game component holding a reference to a Unity Animator component.
 */
using Entitas;
using UnityEngine;

[Game]
public class AnimatorComponent : IComponent
{
    public Animator value;
}
