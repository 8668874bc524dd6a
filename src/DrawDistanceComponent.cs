/*
 * Single config value for draw distance, limited in the inspector to 1 to 2.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Config, Unique]
public class DrawDistanceComponent : IComponent
{
    [Range(1, 2)] public float value;
}
