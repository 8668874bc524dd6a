/*
 * Serializable camera settings. ExtractCameraSettingsInfo reads FOV, follow offset and rotations
 * through the visual data's properties, which return global defaults when that data doesn't adjust
 * the camera.
 */
using System;
using UnityEngine;

[Serializable]
public struct SceneZoneCameraSettings
{
    public float FOV;
    public Vector3 followOffSet;
    public float rotX;
    public float rotY;
    public CameraAdjustInfo shipCameraAdjust;

    public void ExtractCameraSettingsInfo(SceneZoneVisualsData visualData)
    {
        FOV = visualData.fovValue;
        followOffSet = new Vector3(visualData.FollowOffsetX, visualData.FollowOffsetY, visualData.FollowOffsetZ);
        rotX = visualData.RotX;
        rotY = visualData.RotY;
    }
}
