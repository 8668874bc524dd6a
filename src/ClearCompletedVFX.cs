using Entitas;


/// <summary>
/// Destroys any vfx that are based on animation event
/// once animation has completed
/// </summary>
public class ClearCompletedVFX : IExecuteSystem
{
    readonly IGroup<GameEntity> entities;

    public ClearCompletedVFX(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.VFXFollowParent));
    }

    public void Execute()
    {
        foreach (GameEntity e in entities)
        {
            // Every VFXFollowParent entity needs a non-null behaviour.
            if (e.vFXFollowParent.behaviour.isComplete == true)
            {
                e.isDestroyed = true;
            }
        }

    }
}
