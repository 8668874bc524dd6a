/*
 * One offset stack entry, which is either a fixed offset vector or a bare distance, as marked by
 * offsetType.
 */
using System;
using UnityEngine;

public class CameraOffsetStackInfo : CameraStackInfo
{
    public enum OffsetType
    {
        OFFSET_VECTOR,
        OFFSET_DISTANCE
    }
    public OffsetType offsetType;
    public readonly Vector3 offset = Vector3.zero;
    public float offsetDistance = 1f;

    /// <summary>
    /// Vector entries may be REGULAR or OVERRIDE; persistence defaults to false.
    /// </summary>
    public CameraOffsetStackInfo(Vector3 offset, CameraStackInfoType infoType, bool persistent = false) : base(infoType, persistent)
    {
        offsetType = OffsetType.OFFSET_VECTOR;
        this.offset = offset;
    }

    /// <summary>
    /// Distance entries are always REGULAR, so they can never end the stack's offset resolution
    /// early. Their offset stays Vector3.zero.
    /// </summary>
    public CameraOffsetStackInfo(float offsetDistance, bool persistent) : base(CameraStackInfoType.REGULAR, persistent)
    {
        offsetType = OffsetType.OFFSET_DISTANCE;
        this.offsetDistance = offsetDistance;
    }

    /// <summary>
    /// Compares all three offset fields plus the base type and persistence. Two distance entries
    /// with the same distance and flags are therefore equal, and the stack's Find matches the first
    /// of them.
    /// </summary>
    public override bool Equals(object obj)
    {
        var info = obj as CameraOffsetStackInfo;
        if (info == null)
        {
            return false;
        }
        return offset == info.offset
            && offsetDistance == info.offsetDistance
            && offsetType == info.offsetType
            && base.Equals(obj);
    }

    public override int GetHashCode()
    {
        var hashCode = base.GetHashCode();
        hashCode = hashCode * -1521134295 + offset.GetHashCode();
        hashCode = hashCode * -1521134295 + offsetDistance.GetHashCode();
        hashCode = hashCode * -1521134295 + offsetType.GetHashCode();
        return hashCode;
    }
}
