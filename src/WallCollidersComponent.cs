/*
 * Game component holding a List of Unity Colliders in its value field.
 */
using UnityEngine;
using Entitas;
using System.Collections.Generic;

[Game]
public class WallCollidersComponent : IComponent
{
    public List<Collider> value;
}
