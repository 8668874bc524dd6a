/*
 * Reacts to revivable entities being marked killed. While any player character is still alive, it
 * spawns a revive beacon tied to the killed entity. It always deactivates the killed entity, and
 * it raises game over once no living player remains.
 */
using System.Collections.Generic;
using Entitas;
using Gardaro;
using ProjectStar;

public class RevivableEntityKilled : ReactiveSystem<GameEntity>
{
    GameContext context;
    IGroup<GameEntity> activePlayers;

    public RevivableEntityKilled(Contexts contexts) : base(contexts.game)
    {
        context = contexts.game;
        // A killed player character already has Killed, so it is not counted among these.
        activePlayers = context.GetGroup(GameMatcher.AllOf(GameMatcher.PlayerCharacter).NoneOf(GameMatcher.Killed));
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (GameEntity entity in entities)
        {
            if (activePlayers.count>0)
            {
                GameEntity enity_ = UnityEntitasHelper.GetSpecificEntity<GameEntity>(SingletonMonoBehaviour<GameObjectManager>.Instance.Spawn("ReviveBeacon"));
                context.PopulateReviveBeaconEntity(enity_, entity);
                enity_.isInactive = false;
                entity.AddReviveBeaconReference(enity_);
            }
            entity.isInactive = true;
            // With no living player left, no beacon was spawned above and game over is raised
            // instead.
            if (activePlayers.count==0)
            {
                context.CreateGameOverEvent();
            }
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.isRevivable;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.Killed.Added());
    }
}
