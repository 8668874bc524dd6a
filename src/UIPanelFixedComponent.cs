/*
 * Pairs fixed panel data with its type, indexed so each type maps to one entity.
 */
using Entitas.CodeGeneration.Attributes;
using Entitas;
using UnityEngine;

[GUI]
public class UIPanelFixedComponent : IComponent
{
    [PrimaryEntityIndex]
    public UIPanelFixedType panelType;
    public UIPanelFixedData panel;
}
