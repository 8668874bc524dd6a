/*
 * Unique World component holding one SceneZoneVisualsData value for the context.
 */
using UnityEngine;

[Dalnorio.Attributes.World]
[Entitas.CodeGeneration.Attributes.Unique]
public class SceneZoneVisualReplacementDataComponent : Entitas.IComponent
{
    public SceneZoneVisualsData value;
}
