/*
 * Unique component in the Combat and Game contexts holding a ShipCannonAttackConfig.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Combat, Game, Unique]
public class ShipSpecialAttackConfigComponent : IComponent
{
	public ShipCannonAttackConfig value;
}
