/*
 * Component in Game and Combat contexts storing an AoeColliderType value.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Game]
[Combat]
public class AoeColliderTypeComponent : IComponent
{
    public AoeColliderType value;
}
