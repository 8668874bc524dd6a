/*
 * Game component linking its entity to another GameEntity reference.
 */
using UnityEngine;
using Entitas;

[Game]
public class ShipReferenceComponent : IComponent
{
    public GameEntity entity;
}
