using Entitas;
using UnityEngine;

/// <summary>
/// Turns each player's stick input into its character's move direction on the ground plane (stick
/// x to world x, stick y to world z) and the Moving flag. Input counts only in the world input
/// state and while the character may move; characters moved by a script (inactive, or on a
/// navmesh agent) are left alone.
/// </summary>
public class InputToMoveDirection : IExecuteSystem
{
    private readonly InputContext input;
    private readonly IGroup<GameEntity> entities;

    public InputToMoveDirection(Contexts contexts)
    {
        input = contexts.input;
        entities = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.PlayerCharacter, GameMatcher.PlayerId, GameMatcher.Direction)
            .NoneOf(GameMatcher.Inactive, GameMatcher.NavMeshAgent, GameMatcher.InShip));
    }

    public void Execute()
    {
        bool inWorld = input.GetCurrentInputState() == InputState.World;
        foreach (var e in entities)
        {
            var axis = input.GetEntityWithInputAxis(e.playerId.value);
            var direction = axis == null ? Vector3.zero : new Vector3(axis.inputAxis.x, 0, axis.inputAxis.y);
            bool blocked = e.hasAnimationFlags && e.animationFlags.value.HasFlag(AnimationFlags.CannotMove);
            e.isMoving = inWorld && !blocked && direction.sqrMagnitude > Constants.EPSILON;
            if (e.isMoving)
            {
                e.direction.value = direction.normalized;
            }
        }
    }
}
