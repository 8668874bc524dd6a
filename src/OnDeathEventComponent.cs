/*
 * Two Game components, each holding a Relay from Sigtrap.Relays, for death and for death-animation
 * completion.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Sigtrap.Relays;

[Game]
public class OnDeathEventComponent : IComponent {
    public Relay value;
}

[Game]
public class OnDeathAnimCompleteEventComponent : IComponent {
    public Relay value;
}
