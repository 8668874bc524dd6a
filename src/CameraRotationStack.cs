/*
 * Resolves stacked rotation entries into one rotation vector, walking from the top of the stack.
 */
using UnityEngine;

public class CameraRotationStack : CameraStack<CameraRotationStackInfo>
{
    public Vector3 GetRotation()
    {
        if (list.Count == 0)
        {
            return Vector3.zero;
        }

        // default value
        var rotationThusFar = Vector3.zero;
        foreach (var rotationInfo in list)
        {
            // An OVERRIDE returns only its own rotation, discarding the entries both above and
            // below it. Otherwise regular rotations add up componentwise, so (10,0,0) and (0,5,0)
            // give (10,5,0).
            if (rotationInfo.infoType == CameraStackInfoType.OVERRIDE)
            {
                return rotationInfo.rotation;
            }

            rotationThusFar += rotationInfo.rotation;
        }
        return rotationThusFar;
    }
}
