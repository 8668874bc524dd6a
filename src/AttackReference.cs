/*
 * Game component holding one GameEntity reference in its value field.
 */
using UnityEngine;
using Entitas;

[Game]
public class AttackReference : IComponent
{
	public GameEntity value;
}
