/*
 * Game flag with a Self event; Entitas generates per-entity listeners notified when it is added.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
[Event(EventTarget.Self)]
public sealed class KilledComponent : Entitas.IComponent {
}
