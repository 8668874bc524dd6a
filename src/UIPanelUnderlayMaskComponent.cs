/*
 * Holds the UIPanelUnderlayMask on the one GUI entity allowed to carry it.
 */
using Entitas.CodeGeneration.Attributes;
using Entitas;
using UnityEngine;

[GUI]
[Unique]
public class UIPanelUnderlayMaskComponent : IComponent
{
    public UIPanelUnderlayMask mask;
}
