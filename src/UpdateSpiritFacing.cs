/*
 * For spirits with a nav agent, turns their facing toward the movement direction when they are not
 * following. It then drives the animator's back-facing float from that facing.
 */
using UnityEngine;
using Entitas;
using ProjectStar;

public class UpdateSpiritFacing : IExecuteSystem
{
    private IGroup<GameEntity> entities;

    public UpdateSpiritFacing(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher.AllOf(
            GameMatcher.Spirit,
            GameMatcher.NavMeshAgent));
    }

    public void Execute()
    {
        foreach (GameEntity e in entities)
        {
            if (!e.isFollowing)
            {
                Vector3 velocity = e.navMeshAgent.value.velocity.normalized;
                // A stopped agent's velocity normalizes to zero, so this check keeps the last
                // facing instead of zeroing it.
                if (velocity.sqrMagnitude > Constants.EPSILON)
                {
                    e.facing.value = velocity;
                }
            }
            
            // A facing z above 0.075 counts as back-facing and sets the float to 1.
            e.animator.value.SetFloat(AnimatorHash.IsFacingBack, e.facing.value.z > 0.075f ? 1 : 0);
        }
    }
}
