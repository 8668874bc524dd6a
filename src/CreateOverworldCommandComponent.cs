/*
 * Unique field-less World component, set on at most one entity as a flag.
 */
using UnityEngine;

[Dalnorio.Attributes.World]
[Entitas.CodeGeneration.Attributes.Unique]
public class CreateOverworldCommandComponent : Entitas.IComponent
{
}
