/*
 * Unique World component holding one SceneController, kept apart from SceneControllerComponent.
 */
using UnityEngine;

[Dalnorio.Attributes.World]
[Entitas.CodeGeneration.Attributes.Unique]
public class MainOverworldComponent : Entitas.IComponent
{
    public SceneController value;
}
