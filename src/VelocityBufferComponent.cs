/*
 * Game component storing a single Vector3 value.
 */
using UnityEngine;
using Entitas;

[Game]
public class VelocityBufferComponent : IComponent
{
    public Vector3 value;
}
