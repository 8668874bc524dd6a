using Entitas;

/// <summary>
/// Read the transform position and update the Position component
/// This was initially done to track changes in the position component (to be replicated and then applied onto transform)
/// As transform position needs to be updated per frame
/// This is just to get the position once, to be use anywhere
/// </summary>
public class ReadPositionFromTransform : IExecuteSystem, ISystem
{
    private readonly IGroup<GameEntity> entities;

    public ReadPositionFromTransform(Contexts contexts)
    {
        this.entities = contexts.game.GetGroup(
            GameMatcher.AllOf(GameMatcher.Position, GameMatcher.Transform));
    }

    /// <summary>
    /// Copies the transform into the Position component each frame, so other systems can read
    /// position without touching the transform.
    /// </summary>
    public void Execute()
    {
        foreach (var e in this.entities)
        {
            e.position.value = e.transform.value.position;
        }
    }
}
