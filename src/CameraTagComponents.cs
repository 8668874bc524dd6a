/*
 * Unique view-context markers: one flags the main camera entity, and the other also carries the
 * MapCameraBehaviour.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[View, Unique]
public class MainCameraComponent : IComponent
{
}

[View, Unique]
public class MapCameraComponent : IComponent
{
    public MapCameraBehaviour value;
}
