using Entitas;

/// <summary>
/// Handles showing collectibles gains in the UI displaying each collectible and count gained
/// <seealso cref="LootTextPanel"/>
/// </summary>
public class CollectibleCollectedTextHandler : IExecuteSystem, ICleanupSystem
{
    IGroup<GameEntity> entities;

    public CollectibleCollectedTextHandler(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher.CollectibleCollectedEvent);
    }

    /// <summary>
    /// Does nothing; all the work is in Cleanup.
    /// </summary>
    public void Execute()
    {
   
    }

    public void Cleanup()
    {
        // Destroys event entities at cleanup so every execute handler sees them for one frame.
        foreach (GameEntity e in entities)
        {
            // destroys event entity after all handlers registered its steps
            e.isDestroyed = true;
        }
    }
}
