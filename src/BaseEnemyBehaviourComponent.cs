/*
 * Game component holding a BaseEnemyBehaviour reference for an entity.
 */
using UnityEngine;
using Entitas;

[Game]
public class BaseEnemyBehaviourComponent : IComponent
{
	public BaseEnemyBehaviour value;
}
