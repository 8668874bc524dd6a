/*
 * Flags legacy Animation entities as done once the state of their current clip reaches normalized
 * time 1.
 */
using Entitas;

public class UpdateAnimation : IExecuteSystem
{
    private IGroup<GameEntity> entities;

    public UpdateAnimation(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher.Animation);
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            var anim = e.animation.value;
            e.isAnimationDone = anim[anim.clip.name].normalizedTime >= 1;
        }
    }
}
