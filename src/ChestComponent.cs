/*
 * Game component holding a ChestBehaviour reference for a chest entity.
 */
using UnityEngine;
using Entitas;

[Game]
public class ChestComponent : IComponent
{
	public ChestBehaviour value;
}
