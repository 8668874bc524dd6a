/*
 * Player id as a primary index key, so one entity per id, with Self events on add (priority 1) and
 * on removal.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Event(EventTarget.Self, EventType.Added, 1)]
[Game]
[Event(EventTarget.Self, EventType.Removed)]
public class PlayerIdComponent : IComponent {
    [PrimaryEntityIndex]
    public int value;
}
