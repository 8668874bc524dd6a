/*
 * Pairs a screen-edge indicator with its owner's player ID, one per entity.
 */
using Entitas.CodeGeneration.Attributes;
using Entitas;
using UnityEngine;

[GUI]
public sealed class PlayerScreenEdgeIndicatorComponent : IComponent

{
    public PlayerScreenEdgeIndicator value;

    public int OwnerPlayerID;
}
