/*
 * Switches each dock repair on or off depending on whether any of its referenced players is in
 * combat. It re-evaluates whenever combat mode is added to or removed from any entity, or an
 * occupants-updated event is added.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;

public class UpdateDockRepairMode : ReactiveSystem<GameEntity>
{
    IGroup<GameEntity> dockRepairs;

    public UpdateDockRepairMode(Contexts contexts) : base(contexts.game)
    {
        dockRepairs = contexts.game.GetGroup(GameMatcher.DockRepair);
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            // The full pass over all dock repairs runs once for each collected entity.
            UpdateAllDockRepairs();

            if (e.hasDockRepairOccupantsUpdatedEvent)
            {
                // Event entities are destroyed once handled, so each occupants update is processed
                // only once. Entities that only changed combat mode are kept.
                e.isDestroyed = true;
            }
        }
    }

    void UpdateAllDockRepairs()
    {
        foreach (var dockRepair in dockRepairs)
        {
            var anyInCombat = false;
            var playerEntities = dockRepair.playerReference.players;

            foreach (var pe in playerEntities)
            {
                if (pe.isInCombatMode)
                {
                    anyInCombat = true;
                    break;
                }
            }

            if (anyInCombat)
            {
                dockRepair.dockRepair.value.Deactivate();
            } else
            {
                dockRepair.dockRepair.value.Activate();
            }
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        // Every collected entity passes, including those whose InCombatMode was removed.
        return true;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.InCombatMode.AddedOrRemoved(), GameMatcher.DockRepairOccupantsUpdatedEvent.Added());
    }

}
