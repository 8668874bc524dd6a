using System.Collections.Generic;
using Entitas;

/// <summary>
/// Pauses the enemies' behaviour trees while input is away from the world (menus, dialogue,
/// cutscenes) and resumes them when it is back, except enemies whose visuals are culled.
/// </summary>
public class InputStackEnemyDisabler : ReactiveSystem<InputEntity>
{
    private readonly IGroup<GameEntity> enemies;

    public InputStackEnemyDisabler(Contexts contexts) : base(contexts.input)
    {
        enemies = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Enemy, GameMatcher.BehaviourTree).NoneOf(GameMatcher.Killed));
    }

    protected override ICollector<InputEntity> GetTrigger(IContext<InputEntity> context)
    {
        return context.CreateCollector(InputMatcher.InputStackUpdatedEvent.Added());
    }

    protected override bool Filter(InputEntity entity)
    {
        return entity.hasInputStackUpdatedEvent;
    }

    protected override void Execute(List<InputEntity> entities)
    {
        foreach (var enemy in enemies.GetEntities())
        {
            SetEnemyBehaviour(enemy);
        }
    }

    /// <summary>
    /// Gives one enemy the behaviour the current input state calls for.
    /// </summary>
    public static void SetEnemyBehaviour(GameEntity enemy)
    {
        if (!enemy.hasBehaviourTree || enemy.behaviourTree.value == null)
        {
            return;
        }
        var tree = enemy.behaviourTree.value;
        tree.PauseWhenDisabled = true;
        if (Contexts.sharedInstance.input.GetCurrentInputState() != InputState.World)
        {
            tree.DisableBehavior();
        }
        else if (!enemy.isCulledVisuals)
        {
            tree.EnableBehavior();
        }
    }
}
