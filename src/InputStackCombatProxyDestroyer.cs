using System.Collections.Generic;
using Entitas;

/// <summary>
/// When input leaves the world for a cutscene, ends every projectile and area of effect that is not
/// flagged to outlast cutscenes. Proxies with a lifetime run it out, so their own despawn runs.
/// </summary>
public class InputStackCombatProxyDestroyer : ReactiveSystem<InputEntity>
{
    public InputStackCombatProxyDestroyer(Contexts contexts) : base(contexts.input)
    {
    }

    protected override ICollector<InputEntity> GetTrigger(IContext<InputEntity> context)
    {
        return context.CreateCollector(InputMatcher.InputStackUpdatedEvent.Added());
    }

    protected override bool Filter(InputEntity entity)
    {
        return entity.hasInputStackUpdatedEvent && entity.inputStackUpdatedEvent.curr != InputState.World;
    }

    protected override void Execute(List<InputEntity> entities)
    {
        if (Contexts.sharedInstance.game.isInCutscene)
        {
            RemoveProxies(GameMatcher.EnemyOwnedProxy, true);
            RemoveProxies(GameMatcher.PlayerOwnedProxy, true);
        }
    }

    public static void RemoveAllEnemyOwnedProxies()
    {
        RemoveProxies(GameMatcher.EnemyOwnedProxy, false);
    }

    public static void RemoveAllPlayerOwnedProxies()
    {
        RemoveProxies(GameMatcher.PlayerOwnedProxy, false);
    }

    private static void RemoveProxies(IMatcher<GameEntity> owner, bool keepCutsceneProof)
    {
        foreach (var proxy in Contexts.sharedInstance.game.GetEntities(owner))
        {
            if (keepCutsceneProof && proxy.isProxyDontDestroyOnCutscene)
            {
                continue;
            }
            if (proxy.hasLifetime)
            {
                proxy.lifetime.elapsed = proxy.lifetime.value;
            }
            else
            {
                proxy.isDestroyed = true;
            }
        }
    }
}
