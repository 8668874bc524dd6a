/*
 * Game component storing one Unity Color in its color field.
 */
using UnityEngine;

using Entitas;

[Game]
public class AttackTintComponent : IComponent
{
	public Color color;
}
