/*
 * Each frame decides for every non-destroyed healer whether it is healing: it is when it is active
 * and at least one entity in its region is a combat agent below max health. That flag drives the
 * dock repair animation and, compared with the previous frame's value, creates a heal-started or
 * heal-completed event entity when it changes.
 */
using Entitas;
using UnityEngine;

public class HealerTargetsUpdateHandler : IExecuteSystem
{
    private IGroup<GameEntity> entities;

    public HealerTargetsUpdateHandler(Contexts contexts)
    {
        this.entities = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Healer).NoneOf(GameMatcher.Destroyed));
    }

    public void Execute()
    {
        foreach (GameEntity entity in entities)
        {
            if (!entity.hasTransform || entity.transform.value == null)
            {
                // Skips only this healer; the remaining healers still update this frame.
                continue;
            }

            bool wasHealing = entity.healer.isHealing;

            bool shouldHeal = false;
            // The lookup returns entities whose heal region names this healer; the scan stops at
            // the first damaged combat agent.
            foreach (GameEntity shipEntity in Contexts.sharedInstance.game.GetEntitiesWithInHealRegion(entity))
            {
                if (shipEntity.hasCombatAgent && !shipEntity.combatAgent.value.health.valueIsMaxed)
                {
                    shouldHeal = true;
                    break;
                }
            }
            entity.healer.isHealing = !entity.isInactive && shouldHeal;

            // Triggers the panel stand animation
            if (entity.hasDockRepair)
            {
                // Play or stop is called every frame, not only when the healing flag changes.
                if (entity.healer.isHealing)
                {
                    entity.dockRepair.value.PlayHealingAnim();
                }
                else
                {
                    entity.dockRepair.value.StopHealingAnim();
                }
            }

            if (!wasHealing && entity.healer.isHealing)
            {
                // Healer started healing
                Contexts.sharedInstance.game.CreateEntity().AddHealStartedEvent(entity);
            }
            if (wasHealing && !entity.healer.isHealing)
            {
                // Healer stopped healing
                Contexts.sharedInstance.game.CreateEntity().AddHealCompletedEvent(entity);
            }
        }
    }
}
