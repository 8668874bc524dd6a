/*
 * Each update, scans combat events that have both a source and a target. When the target is a
 * living enemy with an AI entity, it adds 2 aggro toward the player who caused the event. That
 * player comes from a player character directly, or from the first player referenced by a player
 * ship.
 */
using Entitas;
using Gardaro;

public class UpdateAIAggroSystem : IExecuteSystem {
    CombatContext context;
    AIContext aIContext;
    IGroup<CombatEntity> targetEntities;

    public UpdateAIAggroSystem(Contexts contexts) {
        context = contexts.combat;
        aIContext = contexts.aI;
        targetEntities = context.GetGroup(CombatMatcher.AllOf(CombatMatcher.CombatEvent, CombatMatcher.Source, CombatMatcher.Target));
    }

    public void Execute() {
        foreach (var combatEvent in targetEntities) {
            GameEntity sourceGameEntity = combatEvent.source.value;
            GameEntity targetGameEntity = combatEvent.target.value;
            if (targetGameEntity.isEnemy && !targetGameEntity.isKilled) {
                var aiAggroQuery = aIContext.GetEntityWithGameEntity(targetGameEntity);
                if (aiAggroQuery != null) {
                    int playerID;
                    // Ships with no referenced players, and sources that are neither ships nor
                    // player characters, add no aggro.
                    if (sourceGameEntity.isPlayerShip) {
                        if (sourceGameEntity.playerReference.players.Count == 0)
                            continue;
                        playerID = sourceGameEntity.playerReference.players[0].playerId.value;
                    } else if (sourceGameEntity.isPlayerCharacter) {
                        playerID = sourceGameEntity.playerId.value;
                    } else {
                        continue;
                    }

                    if (aiAggroQuery.hasAggroCounter) {
                        // Only ids 0 and 1 map to counters. Any other id changes nothing, and
                        // neither does an AI entity without an aggro counter.
                        if (playerID == 0) {
                            aiAggroQuery.aggroCounter.p1AggroCounter += 2;
                        }
                        if (playerID == 1) {
                            aiAggroQuery.aggroCounter.p2AggroCounter += 2;
                        }
                    }
                }
            }
        }
    }
}
