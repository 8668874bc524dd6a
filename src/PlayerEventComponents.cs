/*
 * Event components for entities. The player added and removed events carry the affected entity and
 * have no context attribute; the rest-triggered and health-updated events are Game components.
 */
using Entitas;

public sealed class PlayerAddedEventComponent : IComponent
{
    public GameEntity playerAddedEntity;
}

public sealed class PlayerRemovedEventComponent : IComponent
{
    public GameEntity playerRemovedEntity;
}

[Game]
public sealed class RestTriggeredEventComponent : IComponent
{
    public GameEntity TriggerSource;
    public GameEntity RestPortal;
}

[Game]
public sealed class CombatAgentHealthUpdatedEvent : IComponent
{
    public CombatAgent combatAgent;
}
