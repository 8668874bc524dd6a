/*
 * Game component holding a CollectibleBase reference for an entity.
 */
using UnityEngine;
using Entitas;

[Game]
public class CollectibleReferenceComponent : IComponent
{
	public CollectibleBase value;
}
