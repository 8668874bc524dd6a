/*
 * Unique field-less World component, held as a flag by at most one entity.
 */
using UnityEngine;

[Dalnorio.Attributes.World]
[Entitas.CodeGeneration.Attributes.Unique]
public class DestroyOverworldCommandComponent : Entitas.IComponent
{
}
