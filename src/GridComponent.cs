/*
 * Unique World component holding the context's single WorldGrid reference.
 */
using UnityEngine;

[Dalnorio.Attributes.World]
[Entitas.CodeGeneration.Attributes.Unique]
public class GridComponent : Entitas.IComponent
{
    public WorldGrid value;
}
