/*
 * Resets the rotation of every player character that is in a ship to identity each frame, so the
 * character holds a fixed world orientation.
 */
using Entitas;
using UnityEngine;

public class PlayerCharacterOnShipRotationController : IExecuteSystem
{
    private IGroup<GameEntity> entities;

    public PlayerCharacterOnShipRotationController(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.InShip, GameMatcher.PlayerCharacter));
    }

    public void Execute()
    {
        foreach (GameEntity entity in entities)
        {
            entity.transform.value.rotation = Quaternion.identity;
        }
    }
}
