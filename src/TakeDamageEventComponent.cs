/*
 * Game component naming the target GameEntity in its target field.
 */
using UnityEngine;
using Entitas;

[Game]
public class TakeDamageEventComponent : IComponent 
{
    public GameEntity target;
}
