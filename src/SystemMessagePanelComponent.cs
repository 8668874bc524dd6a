/*
 * Holds the SystemMessagePanel on the one GUI entity allowed to carry it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[GUI]
[Unique]
public class SystemMessagePanelComponent : IComponent
{
    public SystemMessagePanel value;
}
