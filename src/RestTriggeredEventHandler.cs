using Entitas;
using ProjectStar;

/// <summary>
/// Resting at a save stone heals the resting player to full health and mana, with the player ship
/// and a flash; the rest event is consumed here, after the systems that read it.
/// </summary>
public class RestTriggeredEventHandler : IExecuteSystem
{
    private readonly GameContext context;
    private readonly IGroup<GameEntity> entities;

    public RestTriggeredEventHandler(Contexts contexts)
    {
        context = contexts.game;
        entities = context.GetGroup(GameMatcher.RestTriggeredEvent);
    }

    public void Execute()
    {
        foreach (var e in entities.GetEntities())
        {
            var player = e.restTriggeredEvent.TriggerSource;
            if (player != null && player.hasCombatAgent)
            {
                HealPlayerToMax(player, context, true, true);
            }
            e.isDestroyed = true;
        }
    }

    /// <summary>
    /// Heals the player to max health and refills its mana; with healShip the player ship is
    /// healed too, and with flash each healed entity that has a tinter flashes.
    /// </summary>
    public static void HealPlayerToMax(GameEntity player, GameContext context, bool healShip, bool flash)
    {
        HealToMax(player, flash);
        if (player.hasMana)
        {
            player.mana.value.currValue = player.mana.value.maxValue;
        }
        if (healShip && context.playerShipEntity != null && context.playerShipEntity.hasCombatAgent)
        {
            HealToMax(context.playerShipEntity, flash);
        }
    }

    private static void HealToMax(GameEntity entity, bool flash)
    {
        var agent = entity.combatAgent.value;
        agent.Heal(agent.health.maxValue);
        if (flash && entity.hasRendererTinter)
        {
            ReviveConfig reviveConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.reviveConfig;
            entity.ReplaceTint(TintType.FLASH, reviveConfig.tickTintColour, reviveConfig.tickTintPulseDuration);
        }
    }
}
