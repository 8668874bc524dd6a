/*
 * AdjustBase is the base for zone adjustments that write into SceneZoneVisualsData; each one takes
 * its blend duration either from itself or from the global visual config. AdjustTrigger collects
 * the adjustments on its object and answers point-overlap queries. It prefers an enabled box
 * collider over the sphere and works from the collider's shape, not from physics queries.
 */
using ProjectStar;
using System.Collections.Generic;
using UnityEngine;

public abstract class AdjustBase : MonoBehaviour
{
    public bool customBlendDuration;
    [SerializeField]
    float blendDuration;

    public abstract void ApplyAdjustment(ref SceneZoneVisualsData inputVisualData);

    /// <summary>
    /// Uses the global blend duration unless customBlendDuration is set, in which case the
    /// serialized value is returned.
    /// </summary>
    public float GetBlendDuration()
    {
        if (customBlendDuration == false)
        {
            return AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.globalBlendDuration;
        }
        else
        {
            return blendDuration;
        }
    }
}

public class AdjustTrigger : MonoBehaviour
{
    public List<AdjustBase> adjustTargets = new List<AdjustBase>();
    SphereCollider sphereColliderRef;
    BoxCollider boxColliderRef;
    float sphereRadius;

    void Awake()
    {
        sphereColliderRef = GetComponent<SphereCollider>();
        boxColliderRef = GetComponent<BoxCollider>();
        // Appends to the list set in the inspector, so an adjustment both listed there and present
        // on the object appears twice.
        adjustTargets.AddRange(GetComponents<AdjustBase>());

        if (sphereColliderRef != null)
        {
            // Half the world-bounds width, so scale is included: radius 2 at scale 3 gives bounds
            // 12 wide and a radius of 6. It is computed once, so later scale changes are not
            // picked up.
            sphereRadius = sphereColliderRef.bounds.size.x * 0.5f;
        }
    }

    /// <summary>
    /// Uses the box when it is enabled, otherwise the sphere even if that is disabled. It returns
    /// the bounds diagonal, so a 3x4x12 box gives 13; with no collider it returns 0.
    /// </summary>
    public float GetTriggerBoundSize()
    {
        Collider collider = null;
        if (boxColliderRef != null && boxColliderRef.enabled == true)
        {
            collider = boxColliderRef;
        }
        else
        {
            collider = sphereColliderRef;
        }

        if (collider != null)
        {
            return collider.bounds.size.magnitude;
        }
        return 0;
    }

    public List<AdjustBase> GetAdjustTargets()
    {
        return adjustTargets;
    }

    /// <summary>
    /// An inactive object never overlaps unless allowInactive is set. Disabled colliders are
    /// ignored, and with neither collider the result is false.
    /// </summary>
    public bool IsOverlapping(Vector3 targetPos, bool allowInactive = false)
    {
        if (!allowInactive)
        {
            if (!gameObject.activeInHierarchy)
            {
                return false;
            }
        }

        if (boxColliderRef != null && boxColliderRef.enabled == true)
        {
            return IsPtInBox(targetPos, boxColliderRef);
        }
        else if (sphereColliderRef != null && sphereColliderRef.enabled == true)
        {
            return IsPtInCircle(targetPos, sphereColliderRef, sphereRadius);
        }

        return false;
    }

    public bool IsOverlapping(GameObject targetGO)
    {
        return IsOverlapping(targetGO.transform.position);
    }

    bool IsPtInCircle(Vector3 queryPt, SphereCollider circle, float radius)
    {
        // TransformVector applies rotation and scale to the collider's centre offset before it is
        // added to the position.
        float sqrDist = (circle.transform.position + circle.transform.TransformVector(circle.center) - queryPt).sqrMagnitude;

        return (sqrDist <= (radius * radius));
    }

    bool IsPtInBox(Vector3 queryPt, BoxCollider box)
    {
        // Works in the box's local space with strict comparisons, so a point exactly on a face is
        // outside. With size (4,2,4) and centre zero, local (1.9,0,-1.9) is inside and (2,0,0) is
        // not.
        Vector3 d = box.transform.InverseTransformPoint(queryPt) - box.center;
        Vector3 halfs = box.size * 0.5f;

        if (d.x < halfs.x && d.x > -halfs.x &&
            d.y < halfs.y && d.y > -halfs.y &&
            d.z < halfs.z && d.z > -halfs.z) return true;

        return false;
    }

}
