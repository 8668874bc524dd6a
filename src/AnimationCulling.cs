/*
 * Culls a legacy Animation by turning the component off and on. The point used to place the object
 * is the centre of the combined bounds of every SpriteRenderer on the target and its children.
 */
using System.Collections.Generic;
using UnityEngine;
using Lanlezo.LodHelper;

public class AnimationCulling : CustomCulling<Animation>
{
    protected override Vector3 GetBoundPosition(Transform targetTransform, Animation targetComponent)
    {
        var positions = new List<Vector3>();
        // Each renderer adds its bounds' min and max corners, so the box that encloses these
        // points is the union of all the sprite bounds.
        GatherRendererBounds(targetTransform, positions);

        return FindCenter(positions);
    }

    protected override void ForceCulled(Animation element)
    {
        element.enabled = false;
    }
    protected override void ForceUnculled(Animation element)
    {
        element.enabled = true;
    }
    protected override void ToggleCulling(Animation element, bool cullState)
    {
        element.enabled = !cullState;
    }

    private void GatherRendererBounds(Transform targetTransform, List<Vector3> positions)
    {
        var renderers = targetTransform.GetComponentsInChildren<SpriteRenderer>();
        foreach (var renderer in renderers)
        {
            positions.Add(renderer.bounds.max);
            positions.Add(renderer.bounds.min);
        }
    }

    private Vector3 FindCenter(List<Vector3> entryTable)
    {
        // The box starts with zero size at the first point, so the origin is not pulled in. For
        // example, points (0,0,0) and (2,4,0) give centre (1,2,0). With no sprites the result is
        // Vector3.zero.
        if (entryTable.Count > 0)
        {
            Bounds bounds = new Bounds(entryTable[0], Vector3.zero);

            for (int i = 1; i < entryTable.Count; ++i)
            {
                bounds.Encapsulate(entryTable[i]);
            }

            return bounds.center;
        }

        return Vector3.zero;
    }
}
