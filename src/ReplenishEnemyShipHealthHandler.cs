/*
 * Fully heals every enemy ship when a heal starts in a region that contains the player ship. It
 * reacts to each added HealStartedEvent and keeps only events whose healer has a player ship among
 * the entities in its heal region. For each kept event, it heals every entity with
 * EnemyShipBehaviour and CombatAgent by its maximum health, then destroys the event entity.
 */
using Entitas;
using ProjectStar;
using System.Collections.Generic;
using Gardaro;

public class ReplenishEnemyShipHealthHandler : ReactiveSystem<GameEntity>
{
    private readonly IGroup<GameEntity> enemyShipEntities;

    public ReplenishEnemyShipHealthHandler(Contexts contexts) : base(contexts.game)
    {
        this.enemyShipEntities = contexts.game.GetGroup(GameMatcher.AllOf(
            GameMatcher.EnemyShipBehaviour,
            GameMatcher.CombatAgent));
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var item in entities)
        {
            foreach (var ship in enemyShipEntities)
            {
                // The heal amount is the full maximum, enough to refill a ship even from zero
                // health.
                ship.combatAgent.value.Heal(ship.combatAgent.value.health.maxValue);
            }
            // Only events that passed Filter reach this point and are destroyed.
            item.isDestroyed = true;
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        var healer = entity.healStartedEvent.healer;
        var affectedEntities = Contexts.sharedInstance.game.GetEntitiesWithInHealRegion(healer);
        foreach (var item in affectedEntities)
        {
            if (item.isPlayerShip)
            {
                return true;
            }
        }

        return false;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.HealStartedEvent.Added());
    }
}
