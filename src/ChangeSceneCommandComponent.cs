/*
 * Unique framework component holding the single pending ChangeSceneInfo request.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using ProjectStar;
using UnityEngine;

[Framework]
[Unique]
public class ChangeSceneCommandComponent : IComponent
{
    public ChangeSceneInfo info;
}
