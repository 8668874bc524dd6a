using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

/// <summary>
/// Holds the root Canvas on the one GUI entity allowed to carry it.
/// </summary>
[GUI][Unique]
public class UIPanelRootCanvasComponent : IComponent
{
	public Canvas value;
}
