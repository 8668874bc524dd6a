/*
 * Game component holding regular and special cooldown floats, each with a matching cache field.
 */
using Entitas;

using UnityEngine;

[Game]
public class CannonCooldownComponent : IComponent
{
    public float regular;
    public float special;

    public float regularCache;
    public float specialCache;
}
