/*
 * Game component holding a reference to a Unity Collider.
 */
using UnityEngine;
using Entitas;

[Game]
public class ColliderComponent : IComponent
{
	public Collider value;
}
