/*
 * After a game-over event entity appears, makes every enemy tracked by any quest spawner
 * invulnerable. The fired latch stops repeats and is cleared on any frame where the framework's
 * isGameOver flag is set.
 */
using Entitas;
using Gardaro;
using UnityEngine;

public class PlayerDeathEventInvul : IExecuteSystem
{
    private IGroup<GameEntity> entities;
    private IGroup<WorldEntity> spawners;
    
    private bool fired;

    public PlayerDeathEventInvul(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher.GameOverEvent);
        spawners = contexts.world.GetGroup(WorldMatcher.AllOf(WorldMatcher.QuestSpawner));
    }

    public void Execute()
    {
        if(Contexts.sharedInstance.world.isDespawnSceneCommand)
            return;
        if (Contexts.sharedInstance.framework.isGameOver)
            fired = false;
        
        foreach (var item in entities)
        {
            // The return leaves Execute entirely, so at most one event is handled per frame and
            // none while the latch is set.
            if (fired)
                return;
            fired = true;
            
            foreach (var spawner in spawners)
            {
                // Quest spawners without a spawner script are skipped.
                if(spawner.unitSpawner.spawner == null)
                    continue;
                
                foreach (var enemy in spawner.spawnedEnemies.value)
                    enemy.gameObject.GetComponent<BaseEnemyBehaviour>().ActivateInvulnerability();
            }
        }
    }
}
