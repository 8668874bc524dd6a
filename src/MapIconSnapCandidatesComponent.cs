/*
 * A unique view-context set of MapIcon candidates that starts empty and ignores duplicates.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[View, Unique]
public class MapIconSnapCandidatesComponent : IComponent
{
    public HashSet<MapIcon> value = new HashSet<MapIcon>();
}
