/*
 * Each frame visits every entity holding both a NotEnoughGunAmmoEvent and a GunAmmo component,
 * without changing them.
 */
using Entitas;

public class NotEnoughGunAmmoEventHandler : IExecuteSystem
{
    private IGroup<GameEntity> entities;

    public NotEnoughGunAmmoEventHandler(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.NotEnoughGunAmmoEvent, GameMatcher.GunAmmo));
    }

    public void Execute()
    {
        foreach (GameEntity entity in entities)
        {
        }
    }
}
