/*
 * Game component holding an attack direction vector, a lifetime and a processed flag.
 */
using UnityEngine;
using Entitas;

[Game]
public class AttackCommandComponent : IComponent
{
	public Vector3 direction;
	public float lifetime;
	public bool processed;
}
