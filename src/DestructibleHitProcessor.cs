/*
 * Applies hits to destructible objects. Each entity with a destructible hit event and attack info
 * takes one point of health from its target, unless the target's DestructibleBehaviour rules it
 * out. The behaviour's OnHit signal is dispatched either way. Active targets that took the hit
 * play effects and, at zero health, drop loot if they have a loot table and become inactive and
 * destroyed. The hit entity itself is destroyed at the end of each pass.
 */
using Entitas;
using UnityEngine;
using ProjectStar;

public class DestructibleHitProcessor: IExecuteSystem
{    
    IGroup<CombatEntity> entities;
    GameContext gameContext;

    public DestructibleHitProcessor(Contexts contexts)
    {
        gameContext = contexts.game;
        entities = contexts.combat.GetGroup(CombatMatcher.AllOf(CombatMatcher.DestructibleHitEvent, CombatMatcher.AttackEventInfo));
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            var attackable = e.target.value;
            var attacker = e.source.value;
            var attackInfo = e.attackEventInfo.value;
            var destructibleBehaviour = attackable.transform.value.GetComponent<DestructibleBehaviour>();
            var shouldInterruptDestructible = false;
            // Two rules block damage: an enemy-aligned attacker against an enemy-immune
            // destructible, and any source other than the player ship against a ship-cannon-only
            // destructible.
            if (destructibleBehaviour.immuneToEnemyAttacks && attacker.IsEnemyAligned()) 
            {
                shouldInterruptDestructible = true;
            }
            if (destructibleBehaviour.onlyTakeDamageFromShipCannon &&
                !attackInfo.attackInfo.eventFlags.HasFlag(CombatEventFlags.SOURCE_IS_PLAYER_SHIP)) 
            {
                #region Only Take Damage From Ship Behaviour

                // In the ship-only case the hit's VFX and SFX, and its rumble when the attacker
                // has a player id, are replaced with the configured weak-hit feedback.
                shouldInterruptDestructible = true;
                attackInfo.attackInfo.overrideHitVfx = true;
                attackInfo.attackInfo.overrideHitSfx = true;
                attackInfo.attackInfo.overrideHitRumble = true;
                var gameConfig = GameConfig.Instance;
                attackInfo.attackInfo.newHitSFX = gameConfig.development.shipOnlyDestructibleWeakSfx;
                attackInfo.attackInfo.newVfxKey = gameConfig.development.shipOnlyDestructibleWeakVfx.name;
                if (attacker.hasPlayerId)
                {
                    attackInfo.attackInfo.newRumble = gameConfig
                        .inputVibrationConfig.GetPreset(VibrationPresetReferences.Light, attacker.playerId.value);
                }
                #endregion
            }
			
			if (!shouldInterruptDestructible)
            {
                // A self-healing target loses and regains the point in the same step, so its
                // health is unchanged though it still counts as hit.
                attackable.health.value--;
                if (e.target.value.isSelfHealing)
                {
					attackable.health.value++;
                }
            }

            var destructibleOnHitInfo = new DestructibleOnHitInfo(attackable, attackInfo.attackInfo.eventFlags);
            // OnHit fires even for blocked hits and inactive targets, carrying the event flags.
            destructibleBehaviour.OnHit.Dispatch(destructibleOnHitInfo);

            // if not inactive, do visual effects and remove health
            if (!attackable.isInactive && !shouldInterruptDestructible)
            {
                // Example: health 1 before the hit drops to 0, so killDestructible is true, is
                // passed to PlayEffects and triggers the kill branch.
                var killDestructible = attackable.health.value <= 0;

                if (attackable.hasDestructibleFX)
                {
                    attackable.destructibleFX.config.PlayEffects(attackable.transform.value.position, attacker, killDestructible);
                }

                if (killDestructible)
                {
                    var position = attackable.transform.value.position;
                    if (attackable.hasLootTable)
                    {
                        gameContext.CreateLootDropEvent(position, attackable.lootTable.value);
                    }
                    // Once inactive, the target skips this effects and kill block on any later
                    // hit.
                    attackable.collider.value.enabled = false;
                    attackable.isInactive = true;
                    attackable.isDestroyed = true;
                }
            }

            e.isDestroyed = true;
        }
    }
}
