/*
 * Stores a Relay callback, registered in both the Game and Combat contexts.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Sigtrap.Relays;

[Game, Combat]
public class OnReviveCallbackComponent : IComponent {
    public Relay value;
}
