/*
 * Visits each entity with gun ammo every frame and reads its player-ship flag into a discard,
 * changing no state.
 */
using Entitas;
using UnityEngine;

public class GunAmmoCostHandler : IExecuteSystem
{
    IGroup<GameEntity> entities;

    public GunAmmoCostHandler(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher.GunAmmo);
    }

    public void Execute()
    {
        foreach (GameEntity entity in entities)
        {
            _ = entity.isPlayerShip;
        }
    }
}
