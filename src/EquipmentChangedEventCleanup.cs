/*
 * Flags every entity carrying an equipment-changed event as destroyed in the cleanup phase, after
 * the frame's execute systems have had a chance to read it.
 */
using Entitas;

public class EquipmentChangedEventCleanup : ICleanupSystem
{
    private IGroup<GameEntity> entities;

    public EquipmentChangedEventCleanup(Contexts contexts)
    {
        this.entities = contexts.game.GetGroup(GameMatcher.EquipmentChangedEvent);
    }

    public void Cleanup()
    {
        foreach (GameEntity entity in entities)
        {
            entity.isDestroyed = true;
        }
    }
}
