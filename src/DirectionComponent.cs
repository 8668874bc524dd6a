/*
 * Component in Game and Combat contexts storing a Vector3 direction.
 */
using Entitas;
using UnityEngine;

[Game]
[Combat]
public class DirectionComponent : IComponent
{
    public Vector3 value;
}
