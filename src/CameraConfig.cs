/*
 * Each value in CameraAdjustInfo sits beside its own bool flag, with one pair for field of view,
 * three for the follow-offset axes and two for the rotation axes. Two small enums name the zoom
 * presets and the kinds of stack entry.
 */
using System;
using UnityEngine;
using UnityEngine.AddressableAssets;

[Serializable]
public struct CameraAdjustInfo
{
    //Field of View
    public bool adjustFOV;
    public float FOV;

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
}

public enum CameraZoomPreset
{
    ZONE,
    SHIP
}

public enum CameraStackInfoType
{
    REGULAR,
    OVERRIDE
}
