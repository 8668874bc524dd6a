/*
 * Field-less World component; Entitas code generation turns it into an on/off flag on entities.
 */
using Dalnorio.Attributes;
using Entitas;
using UnityEngine;

[World()]
public class ActivateSpawnerComponent : IComponent
{
    
}
