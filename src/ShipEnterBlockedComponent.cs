/*
 * Unique Game flag; its Event attributes generate listeners for both addition and removal.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Unique]
[Event(EventTarget.Any)]
[Event(EventTarget.Any, EventType.Removed)]
public class ShipEnterBlockedComponent : IComponent {}
