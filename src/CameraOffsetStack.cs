/*
 * Resolves the stacked offset entries into one camera offset. Vector entries supply a direction
 * and length, and distance entries can replace that length.
 */
using UnityEngine;

public class CameraOffsetStack : CameraStack<CameraOffsetStackInfo>
{
    public Vector3 GetOffset()
    {
        if (list.Count == 0)
        {
            return Vector3.zero;
        }

        // default value
        var offsetThusFar = Vector3.zero;
        var currCachedMagnitude = float.NegativeInfinity;
        var currVectorCachedMagnitude = float.NegativeInfinity;
        foreach (var offsetInfo in list)
        {
            // The first vector OVERRIDE from the top returns at once. Otherwise the longest vector
            // is kept, compared by squared length so no square root is needed.
            if (offsetInfo.offsetType == CameraOffsetStackInfo.OffsetType.OFFSET_VECTOR)
            {
                if (offsetInfo.infoType == CameraStackInfoType.OVERRIDE)
                {
                    return offsetInfo.offset;
                }

                var magnitude = offsetInfo.offset.sqrMagnitude;
                if (magnitude > currCachedMagnitude)
                {
                    currCachedMagnitude = magnitude;
                    offsetThusFar = offsetInfo.offset;
                }
            }
            else if (offsetInfo.offsetType == CameraOffsetStackInfo.OffsetType.OFFSET_DISTANCE)
            {
                // Distance entries only track the largest squared distance; they never supply a
                // direction.
                var magnitude = offsetInfo.offsetDistance * offsetInfo.offsetDistance;

                if (magnitude > currVectorCachedMagnitude)
                {
                    currVectorCachedMagnitude = magnitude;
                }
            }
        }

        // If the largest distance is at least as long as the longest vector, that vector is
        // rescaled to the distance. For example, vector (3,4,0) with distance 10 gives (6,8,0),
        // but with distance 2 the vector stays (3,4,0).
        if (currVectorCachedMagnitude >= currCachedMagnitude)
        {
            offsetThusFar.Normalize();
            offsetThusFar *= Mathf.Sqrt(currVectorCachedMagnitude);
        }
        return offsetThusFar;
    }
}
