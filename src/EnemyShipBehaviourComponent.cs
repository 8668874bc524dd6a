/*
 * Game component holding an EnemyShipBehaviour reference for an entity.
 */
using Entitas;

[Game]
public class EnemyShipBehaviourComponent : IComponent
{
	public EnemyShipBehaviour value;
}
