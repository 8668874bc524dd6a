using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;
using ProjectStar;

/// <summary>
/// Unique: one flags-info display.
/// </summary>
[GUI]
[Unique]
public class UIMewGameFlagsInfoComponent : IComponent
{
    public UIMewGameFlagsInfo value;
}
