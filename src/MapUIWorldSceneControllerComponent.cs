/*
 * Unique World component holding one MapUIWorldSceneController reference for the context.
 */
using UnityEngine;

[Dalnorio.Attributes.World]
[Entitas.CodeGeneration.Attributes.Unique]
public class MapUIWorldSceneControllerComponent : Entitas.IComponent
{
    public MapUIWorldSceneController value;
}
