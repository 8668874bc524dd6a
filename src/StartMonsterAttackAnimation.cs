/*
 * Plays the melee attack for monsters: when a monster gains a melee attack command, it turns to
 * face the command's direction and its attack animation restarts. Entities that are not monsters
 * are filtered out.
 */
using DG.Tweening;
using System.Collections.Generic;
using Entitas.Unity;
using Entitas;

public class StartMonsterAttackAnimation : ReactiveSystem<GameEntity>
{
    public StartMonsterAttackAnimation(Contexts contexts) : base(contexts.game)
    {
    }
    
    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var entity in entities)
        {
            // Entities flagged FreezeFacing keep their current facing and only play the animation.
            if (!entity.isFreezeFacing)
            {
                entity.facing.value = entity.meleeAttackCommand.config.direction;
            }
            
            // The animation plays on layer 0 from normalized time 0, so a new command restarts an
            // attack that is already in progress.
            entity.animator.value.Play(AnimatorHash.Attack, 0, 0f);
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.isMonster && entity.hasMeleeAttackCommand;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.MeleeAttackCommand);
    }
    
}
