/*
 * Unique World component carrying a replacement scene zone visual and its blend duration.
 */
using UnityEngine;

[Dalnorio.Attributes.World]
[Entitas.CodeGeneration.Attributes.Unique]
public class ChangeSceneZoneVisualCommandComponent : Entitas.IComponent
{
    public SceneZoneVisualsData replacement;
    public float blendDuration;
}
