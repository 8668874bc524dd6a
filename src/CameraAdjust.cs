/*
 * A zone camera adjustment where each adjust flag decides whether its paired value overwrites the
 * target, so unflagged fields keep their incoming values. One overload writes into
 * SceneZoneCameraSettings and the other into SceneZoneVisualsData. Only the camera-settings
 * overload copies shipCameraAdjust.
 */
using UnityEngine;

public class CameraAdjust : AdjustBase
{
    public bool adjustFOV;
    public float FOV;

    public bool adjustOrthographicCam;
    public bool isOrthographicCam;

    public bool adjustFollowOffsetX;
    public float followOffsetX;
    
    public bool adjustFollowOffsetY;
    public float followOffsetY;
    
    public bool adjustFollowOffsetZ;
    public float followOffsetZ;

    public bool adjustRotX;
    public float rotX; 
    
    public bool adjustRotY;
    public float rotY;

    /// <summary>
    /// Copied without any flag by the camera-settings overload, and never by the visuals-data
    /// overload.
    /// </summary>
    public CameraAdjustInfo shipCameraAdjust;


    /// <summary>
    /// Writes the offsets as single components of the followOffSet vector, so an unflagged axis
    /// keeps its earlier value.
    /// </summary>
    public void ApplyAdjustment(ref SceneZoneCameraSettings camSettings)
    {
        if (adjustFOV)
        {
            camSettings.FOV = FOV;
        }

        if (adjustFollowOffsetX)
        {
            camSettings.followOffSet.x = followOffsetX;
        }

        if (adjustFollowOffsetY)
        {
            camSettings.followOffSet.y = followOffsetY;
        }

        if (adjustFollowOffsetZ)
        {
            camSettings.followOffSet.z = followOffsetZ;
        }

        if (adjustRotX)
        {
            camSettings.rotX = rotX;
        }

        if (adjustRotY)
        {
            camSettings.rotY = rotY;
        }

        camSettings.shipCameraAdjust = shipCameraAdjust;
    }

    /// <summary>
    /// Writes into separate FollowOffsetX/Y/Z and RotX/RotY fields instead of a vector.
    /// </summary>
    public override void ApplyAdjustment(ref SceneZoneVisualsData inputVisualData)
    {
        Debug.Log($"Adjusting camera");

        if (adjustFOV)
        {
            inputVisualData.fovValue = FOV;
        }

        if (adjustFollowOffsetX)
        {
            inputVisualData.FollowOffsetX = followOffsetX;
        }

        if (adjustFollowOffsetY)
        {
            inputVisualData.FollowOffsetY = followOffsetY;
        }

        if (adjustFollowOffsetZ)
        {
            inputVisualData.FollowOffsetZ = followOffsetZ;
        }

        if (adjustRotX)
        {
            inputVisualData.RotX = rotX;
        }

        if (adjustRotY)
        {
            inputVisualData.RotY = rotY;
        }
    }
}
