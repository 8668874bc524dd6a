/*
 * Handles every combat log entry whose target is an enemy, not an NPC and not yet in combat mode.
 * It puts that target into combat mode and, if the target has an AI entity, may write the attacker
 * into that AI's targetsInRange slot indexed by GamePlayer.SOLID_SNAKE. It also sets a one-second
 * aggro duration. The slot is written only when the attacker is one of the two player-id entities
 * or a ship with a player id reference.
 */
using Entitas;

namespace Core
{
    /// <summary>
    /// Entitas system. Puts the enemy entity in heat if attacked.
    /// </summary>
    public class CombatHitAggro : IExecuteSystem
    {
        private AIContext aIContext;
        private CombatContext combatContext;
        private IGroup<CombatEntity> entities;

        public CombatHitAggro(Contexts contexts)
        {
            aIContext = contexts.aI;
            combatContext = contexts.combat;
            entities = combatContext.GetGroup(CombatMatcher.AllOf(CombatMatcher.CombatLog));
        }

        public void Execute()
        {
            foreach (var e in entities)
            {
                var combatLog = e.combatLog.value;
                var sourceEntity = e.source.value;
                var targetEntity = e.target.value;

                // The combat-mode check makes this run once per target until combat mode is
                // cleared.
                if (targetEntity.isEnemy && !targetEntity.isInCombatMode && !targetEntity.isNPC)
                {
                    targetEntity.isInCombatMode = true;
                    
                    var aiEntity = aIContext.GetEntityWithGameEntity(targetEntity);
                    if (aiEntity != null)
                    {
                        var player = Contexts.sharedInstance.game.GetEntityWithPlayerId((int) GamePlayer.SOLID_SNAKE);
                        var mina = Contexts.sharedInstance.game.GetEntityWithPlayerId((int) GamePlayer.MINA);

                        GameEntity ship = null;
                        // For a ship attacker, the value written is the game entity found by the
                        // ship's referenced player id.
                        if (sourceEntity.isShip && sourceEntity.hasPlayerIdReference)
                            ship = Contexts.sharedInstance.game.GetEntityWithPlayerId(sourceEntity.playerIdReference.value);

                        // The checks run in order, and all three cases write the same slot. An
                        // attacker that matches none leaves the slot unchanged.
                        if (player != null && sourceEntity == player)
                        {
                            aiEntity.targetsInRange.value[(int) GamePlayer.SOLID_SNAKE] = player;
                        }
                        else if (mina != null && sourceEntity == mina)
                        {
                            aiEntity.targetsInRange.value[(int) GamePlayer.SOLID_SNAKE] = mina;
                        }
                        else if (ship != null)
                        {
                            aiEntity.targetsInRange.value[(int) GamePlayer.SOLID_SNAKE] = ship;
                        }
                        
                        // The duration is set to 1.0 whether or not the component exists; an
                        // existing component is changed in place without Replace.
                        if (targetEntity.hasCombatAggroDuration)
                        {
                            targetEntity.combatAggroDuration.value = 1.0f;
                        }
                        else
                        {
                            targetEntity.AddCombatAggroDuration(1.0f);
                        }
                    }
                }
            }
        }
    }
}
