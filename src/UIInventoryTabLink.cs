/*
 * Unique tab button link; listeners on its entity are notified when it is set.
 */
using Entitas.CodeGeneration.Attributes;
using Entitas;
using UnityEngine;

[GUI]
[Unique]
[Event(EventTarget.Self)]
public class UIInventoryTabLink : IComponent
{
    public UITabBtn tabBtn;
}
