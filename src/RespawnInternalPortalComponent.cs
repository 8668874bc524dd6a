/*
 * Field-less World component that code generation turns into a boolean flag.
 */
using Dalnorio.Attributes;
using Entitas;
using UnityEngine;

[World()]
public class RespawnInternalPortalComponent : IComponent
{
   
}
