/*
 * Game component storing a single Vector3 value.
 */
using UnityEngine;
using Entitas;

[Game]
public class ShipMovementPoint : IComponent
{
    public Vector3 value;
}
