/*
 * Stores one Vector3 local scale per Game entity.
 */
using Entitas;
using UnityEngine;

[Game]
public class OriginalLocalScaleComponent : IComponent
{
    public Vector3 value;
}
