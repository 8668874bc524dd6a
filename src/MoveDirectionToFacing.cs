/*
 * Each frame copies the movement direction into the facing of moving entities, unless their
 * animation forbids a facing change or facing is frozen, and records whether the entity faced
 * right before the update.
 */
using Entitas;
using UnityEngine;

public class MoveDirectionToFacing : IExecuteSystem
{
    private readonly GameContext game;
    private readonly IGroup<GameEntity> entities;

    public MoveDirectionToFacing(Contexts contexts)
    {
        game = contexts.game;
        entities = game.GetGroup(GameMatcher.AllOf
            (
                GameMatcher.Moving,
                GameMatcher.Direction,
                GameMatcher.Facing
            )
        );
    }

    public void Execute()
    {
        foreach (GameEntity entity in entities)
        {
            if (entity.animationFlags.value.HasFlag(AnimationFlags.CannotChangeFacing) || entity.isFreezeFacing)
            {
                continue;
            }

            // Facing Right Check, before update to direction
            Vector3 direction = entity.direction.value;
            Vector3 facing = entity.facing.value;
            // When the direction has no x part, the previous flag is kept; otherwise it comes from
            // the old facing, e.g. facing (1,0,0) turning to (-1,0,0) stores true.
            bool newWasFacingRight = Mathf.Approximately(direction.x, 0) ? entity.facing.wasFacingRight : facing.x > 0;

            // Handle Facing
            entity.facing.value = entity.direction.value;

            // Holder to compare if facing change next frame.
            entity.facing.wasFacingRight = newWasFacingRight;
            
            if (game.isSideScrollingMode)
            {
                UpdateRenderTransformFacing.UpdateBackFacing(entity);
                // Side-scrolling flattens facing onto the XY plane; a purely Z direction such as
                // (0,0,1) becomes a zero vector, which Normalize leaves at zero.
                entity.facing.value.z = 0;
                entity.facing.value.Normalize();
            }
        }
    }
}
