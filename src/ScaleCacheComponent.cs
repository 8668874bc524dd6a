/*
 * Stores a Vector3 on a GUI entity; many entities may hold one.
 */
using Entitas;
using UnityEngine;
using Entitas.CodeGeneration.Attributes;

[GUI]
public class ScaleCacheComponent : IComponent
{
    public Vector3 value;
}
