/*
 * Field-less World component, turned into a boolean flag by code generation.
 */
using Dalnorio.Attributes;
using Entitas;
using UnityEngine;

[World()]
public class InfinitySpawner : IComponent
{
    
}
