/*
 * Combines the stacked FOV entries into one multiplier, walking from the top of the stack.
 */
using UnityEngine;

public class CameraFovStack : CameraStack<CameraFovStackInfo>
{
    public float GetFovMultiplier()
    {
        if (list.Count == 0)
        {
            return 1f;
        }

        // default value
        float multipliedValueThusFar = 1f;
        foreach (var fovInfo in list)
        {
            // The first OVERRIDE met wins outright: top-to-bottom [1.2, override 0.8, 0.5] gives
            // 0.8, while [1.2, 0.5] gives 0.6.
            if (fovInfo.infoType == CameraStackInfoType.OVERRIDE)
            {
                return fovInfo.fovMultiplier;
            }

            multipliedValueThusFar *= fovInfo.fovMultiplier;
        }
        return multipliedValueThusFar;
    }
}
