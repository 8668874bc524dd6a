/*
 * Handles health update events. When an event's combat agent has health at or below zero, the
 * matching game entity is marked killed and its buffs and debuffs are dispelled, and the agent's
 * death relay is dispatched. Every event entity is destroyed after it is checked. If a player ship
 * died during the pass, each player on it then takes damage equal to a config fraction of their
 * current health and gets a ship exit event.
 */
using Entitas;
using UnityEngine.AI;

public class CombatOnDeathCallbackHandler : IExecuteSystem
{
    private IGroup<GameEntity> entities;
    private GameContext context;
    private bool playerShipDeath = false;

    public CombatOnDeathCallbackHandler(Contexts contexts)
    {
        context = contexts.game;
        entities = context.GetGroup(GameMatcher.CombatAgentHealthUpdatedEvent);
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            var agent = e.combatAgentHealthUpdatedEvent.combatAgent;
            if (agent.health.currValue <= 0)
            {
                // The game entity can be missing, and the death relay still dispatches in that
                // case.
                var gameEntity = context.GetEntityWithCombatAgent(agent);
                if (gameEntity != null)
                {
                    gameEntity.isKilled = true;
                    CombatHelper.DispelAllBuffsAndDebuffs(gameEntity);
                }
                agent.combatRelays.onDeathEvent.Dispatch();

                if (gameEntity != null && gameEntity.isPlayerShip)
                {
                    // The flag is stored on the instance and handled after the loop, so player
                    // ship death is processed once per pass even if several events report it.
                    playerShipDeath = true;
                }
                if (gameEntity != null && gameEntity.isMonster)
                {
                    // Re-enables the monster's NavMeshAgent when the monster dies.
                    gameEntity.transform.value.gameObject.GetComponent<NavMeshAgent>().enabled = true;
                }
            }
            e.isDestroyed = true;
        }
        if (playerShipDeath)
        {
            ProcessPlayerShipDeath();
        }
    }

    private void ProcessPlayerShipDeath()
    {
        // The flag is cleared first so the next pass starts clear.
        playerShipDeath = false;
        var playerShipEntity = Contexts.sharedInstance.game.playerShipEntity;
        var players = playerShipEntity.playerReference.players;
        foreach (var player in players)
        {
            // Example: 40 health with a factor of 0.25 gives 10 damage. The int cast truncates
            // toward zero, so 3 health at 0.25 gives 0.75, which deals 0.
            int deathDamage = (int)(player.combatAgent.value.health.currValue * AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipConfig.shipDeathEjectPlayerHealthFactor);
            player.combatAgent.value.TakeDamage(deathDamage);
            context.CreateShipExitEvent(player, playerShipEntity);
        }
    }
}
