/*
 * Unique World component holding the context's single Unity Grid reference.
 */
using UnityEngine;

[Dalnorio.Attributes.World]
[Entitas.CodeGeneration.Attributes.Unique]
public class TilemapGridComponent : Entitas.IComponent
{
    public Grid value;
}
