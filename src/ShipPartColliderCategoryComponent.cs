/*
 * Component in the Collider context holding a ColliderCategory value.
 */
using Entitas;

[Collider]
public class ShipPartColliderCategoryComponent : IComponent 
{
	public ColliderCategory value;
}
