/*
 * Moves shadowTransform to targetZPos on the z axis once in Awake and keeps its x and y. Later
 * movement is not re-projected, and a missing transform is skipped.
 */
using UnityEngine;

public class SideScrollingShadowProjection : MonoBehaviour
{
    public Transform shadowTransform;

    [Tooltip("usually the z pos of the backwall")]
    public float targetZPos = 1f;

    private void Awake()
    {
        ProjectShadows();
    }

    private void ProjectShadows()
    {
        if (shadowTransform != null)
        {
            var shadowTransformPos = shadowTransform.position;
            shadowTransformPos.z = targetZPos;

            shadowTransform.position = shadowTransformPos;
        }
    }
}
