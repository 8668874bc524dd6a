/*
 * Unique World component holding one SceneController reference for the context.
 */
using UnityEngine;

[Dalnorio.Attributes.World]
[Entitas.CodeGeneration.Attributes.Unique]
public class SceneControllerComponent : Entitas.IComponent
{
    public SceneController value;
}
