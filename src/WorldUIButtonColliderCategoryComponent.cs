/*
 * Unique component in the Game and Collider contexts holding a ColliderCategory.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Collider, Unique]
public class WorldUIButtonColliderCategoryComponent : IComponent
{
	public ColliderCategory value;
}
