/*
 * Each frame, moves every follow-parent VFX object to a point on its source entity chosen by its
 * spawn position. It then adds the behaviour's offset and, optionally, a push along the source's
 * direction. Completed effects, and effects whose source or source transform is gone, are left
 * where they are.
 */
using UnityEngine;
using Entitas;
using ProjectStar;
using DG.Tweening;

public class UpdateVFXPosition : IExecuteSystem
{
    private IGroup<GameEntity> entities;

    public UpdateVFXPosition(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher.AllOf(
            GameMatcher.VFXFollowParent));
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            if (e.vFXFollowParent.behaviour.isComplete)
            {
                continue;
            }

            if (e.vFXFollowParent.source == null
                || !e.vFXFollowParent.source.hasTransform
                || e.vFXFollowParent.source.transform.value == null)
            {
                // no fallback when missing parent
                continue;
            }

            Vector3 pos = Vector3.zero;
            switch(e.vFXFollowParent.spawnPosition)
            {
                case VFXSpawnPosition.ObjectOrigin:
                    pos = e.vFXFollowParent.source.transform.value.position;
                break;
                case VFXSpawnPosition.VFXSpawnPoint:
                    pos = e.vFXFollowParent.source.artPrefabReference.value.VFXSpawnPoint.position;
                break;
                case VFXSpawnPosition.SpriteMain:
                    // The animator's back-facing float picks which sprite set to follow: below 0.5
                    // uses the front-facing sprites.
                    if (e.vFXFollowParent.source.artPrefabReference.value.animator.GetFloat(AnimatorHash.IsFacingBack) < 0.5f)
                    {
                        pos = e.vFXFollowParent.source.artPrefabReference.value.frontFacingSprites.transform.position;
                    }
                    else
                    {
                        pos = e.vFXFollowParent.source.artPrefabReference.value.backFacingSprites.transform.position;
                    }
                break;
                case VFXSpawnPosition.FiringPoint:
                    pos = e.vFXFollowParent.source.artPrefabReference.value.GetFiringPoint();
                break;
                default:
                    // An unrecognized spawn position returns from Execute, so the remaining
                    // entities in the group are not moved this frame.
                    return;
            }

            // offset always in actor-relative world space
            pos += e.vFXFollowParent.behaviour.data.offset;
            
            // if directional
            if (e.vFXFollowParent.source.hasDirection && e.vFXFollowParent.offsetByLocalForward)
            {
                // Applied only when the source has a direction and the effect asks for a forward
                // offset, scaled by localDirectionOffsetDistance.
                pos += e.vFXFollowParent.source.direction.value * e.vFXFollowParent.localDirectionOffsetDistance;
            }
            
            e.vFXFollowParent.refObj.transform.position = pos;
        }
    }
}
