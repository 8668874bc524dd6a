/*
 * Game component holding one GameEntity; the Unique attribute allows one per context.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Unique] // Intentionally unique
public class ChestInteractorComponent : IComponent
{
	public GameEntity entity;
}
