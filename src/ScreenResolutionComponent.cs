using Entitas;
using UnityEngine;

/// <summary>
/// Config component holding the chosen screen resolution.
/// </summary>
[Config]
public class ScreenResolutionComponent : IComponent
{
    public Resolution value;
}
