/*
 * Turns each healer's dock repair beacon on or off, depending on whether anything in the healer's
 * potential heal region needs healing. A target counts when it is not killed, has a combat agent
 * and is below maximum health; inactive healers never count as having one. The beacon's
 * OnReviveStart and OnReviveOutro run only when its inactive flag actually flips, not every frame.
 */
using Entitas;

public class PotentialHealTargetUpdateHandler : IExecuteSystem
{
    private IGroup<GameEntity> entities;

    public PotentialHealTargetUpdateHandler(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher.AllOf
        (
            GameMatcher.Healer,
            GameMatcher.DockRepair
        ));
    }

    public void Execute()
    {
        foreach (GameEntity healerEntity in entities)
        {
            //Skip if there is no dock repair beacon linked
            if (Contexts.sharedInstance.game.GetEntityWithDockRepairBeacon(healerEntity) == null) continue;

            // Healer owns a valid target (Has Combat Agent && !Dead && !MaxHealth)
            bool hasTarget = false;
            if (!healerEntity.isInactive)
            {
                // The loop stops at the first valid target, since one is enough to activate the
                // beacon.
                foreach (var potentialTarget in Contexts.sharedInstance.game.GetEntitiesWithInPotentialHealRegion(healerEntity))
                {
                    if (!potentialTarget.isKilled &&
                        potentialTarget.hasCombatAgent &&
                        !potentialTarget.combatAgent.value.health.valueIsMaxed)
                    {
                        hasTarget = true;
                        break;
                    }
                }    
            }
            
            // Switch Activation
            if (hasTarget)
            {
                HasHealTargetHandler(healerEntity);
            }
            else
            {
                HasNoHealTargetHandler(healerEntity);
            }
        }
    }

    private void HasHealTargetHandler(GameEntity healerEntity)
    {
        // The beacon looked up again here exists, because Execute skipped healers without one.
        GameEntity dockRepairBeaconEntity = Contexts.sharedInstance.game.GetEntityWithDockRepairBeacon(healerEntity);
        bool originallyInActive = dockRepairBeaconEntity.isInactive;
        dockRepairBeaconEntity.isInactive = false;

        // OnReviveStart fires only on the change from inactive to active; an already active beacon
        // gets no call.
        if (originallyInActive)
        {
            dockRepairBeaconEntity.dockRepairBeacon.value.OnReviveStart();
        }
    }

    private void HasNoHealTargetHandler(GameEntity healerEntity)
    {
        GameEntity dockRepairBeaconEntity = Contexts.sharedInstance.game.GetEntityWithDockRepairBeacon(healerEntity);
        bool originallyInActive = dockRepairBeaconEntity.isInactive;
        dockRepairBeaconEntity.isInactive = true;

        // Likewise, OnReviveOutro fires only on the change from active to inactive.
        if (!originallyInActive)
        {
            dockRepairBeaconEntity.dockRepairBeacon.value.OnReviveOutro();
        }
    }
}
