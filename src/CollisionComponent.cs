/*
 * Combat component pairing the two game entities involved in a collision.
 */
using UnityEngine;
using Entitas;

[Combat]
public class CollisionComponent : IComponent
{
    public GameEntity source;
    public GameEntity other;
}
