using Entitas;
using UnityEngine;

/// <summary>
/// Steers the player ship with the strongest stick input among the players aboard, as its move
/// direction on the ground plane and its Moving flag, in the world input state only.
/// </summary>
public class InputToShipMoveDirection : IExecuteSystem
{
    private readonly InputContext input;
    private readonly IGroup<GameEntity> ships;

    public InputToShipMoveDirection(Contexts contexts)
    {
        input = contexts.input;
        ships = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.PlayerShip, GameMatcher.PlayerReference, GameMatcher.Direction)
            .NoneOf(GameMatcher.Inactive));
    }

    public void Execute()
    {
        bool inWorld = input.GetCurrentInputState() == InputState.World;
        foreach (var ship in ships)
        {
            var strongest = Vector2.zero;
            foreach (var player in ship.playerReference.players)
            {
                var axis = player.hasPlayerId ? input.GetEntityWithInputAxis(player.playerId.value) : null;
                var stick = axis == null ? Vector2.zero : new Vector2(axis.inputAxis.x, axis.inputAxis.y);
                if (stick.sqrMagnitude > strongest.sqrMagnitude)
                {
                    strongest = stick;
                }
            }

            ship.isMoving = inWorld && strongest.sqrMagnitude > Constants.EPSILON;
            if (ship.isMoving)
            {
                ship.direction.value = new Vector3(strongest.x, 0, strongest.y).normalized;
            }
        }
    }
}
