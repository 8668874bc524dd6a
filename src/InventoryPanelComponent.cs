/*
 * Holds the UIInventoryPanel on the one GUI entity allowed to carry it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[GUI]
[Unique]
public class InventoryPanelComponent : IComponent
{
    public UIInventoryPanel value;
}
