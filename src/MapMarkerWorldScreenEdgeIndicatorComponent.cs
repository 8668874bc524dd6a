/*
 * Holds the MapScreenEdgeIndicator on the one GUI entity allowed to carry it.
 */
using Entitas.CodeGeneration.Attributes;
using Entitas;
using UnityEngine;

[GUI]
[Unique]
public sealed class MapMarkerWorldScreenEdgeIndicatorComponent : IComponent
{
    public MapScreenEdgeIndicator value;
}
