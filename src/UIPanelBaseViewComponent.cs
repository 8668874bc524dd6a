/*
 * Links a UIPanelBase to an entity; a second component indexes entities by showing state.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[GUI]
public class UIPanelBaseViewComponent : IComponent
{
    public UIPanelBase value;
}
[GUI]
[Event(EventTarget.Self)]
public class UIPanelDisplayStatusComponent : IComponent
{
    [EntityIndex]
    public bool isShowing;
}
