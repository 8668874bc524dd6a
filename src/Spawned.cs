/*
 * Field-less World component, generated into a boolean flag on entities.
 */
using Dalnorio.Attributes;
using Entitas;
using UnityEngine;

[World()]
public class Spawned : IComponent
{
    
}
