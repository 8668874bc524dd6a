/*
 * Component in both the Combat and Game contexts holding a ShipCannonAttackConfig.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Combat, Game]
public class ShipCannonAttackConfigComponent : IComponent
{
	public ShipCannonAttackConfig value;
}
