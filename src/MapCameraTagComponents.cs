/*
 * Unique map camera state: zoom value and tier index, movement speed and direction, and a snapping
 * flag. Zoom changes raise Entitas events on the same entity.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[View, Unique, Event(EventTarget.Self)]
public class MapCameraZoomComponent : IComponent
{
    public float value;
    public int zoomTierIndex;
}

[View, Unique]
public class MapCameraMovementComponent : IComponent
{
    public float speed;
    public Vector3 dir;
}

[View, Unique]
public class MapCameraSnappingComponent : IComponent
{
    
}
