/*
 * Unique World component holding a set of Vector3 keys; adding a duplicate has no effect.
 */
using System.Collections.Generic;
using UnityEngine;

[Dalnorio.Attributes.World]
[Entitas.CodeGeneration.Attributes.Unique]
public class MapIconWorldExploredTableComponent : Entitas.IComponent
{
    public HashSet<Vector3> value;
}
