/*
 * Field-less World component that Entitas generates into an on/off flag.
 */
using Dalnorio.Attributes;
using Entitas;
using UnityEngine;

[World]
public class FirstInitComponent : IComponent
{
    
}
