/*
 * One rotation stack entry holding a rotation vector. It equals another entry when rotation, type
 * and persistence all match.
 */
using UnityEngine;

public class CameraRotationStackInfo : CameraStackInfo
{
    public readonly Vector3 rotation = Vector3.zero;

    public CameraRotationStackInfo(Vector3 rotation, CameraStackInfoType infoType, bool persistent = false) : base(infoType, persistent)
    {
        this.rotation = rotation;
    }
    public override bool Equals(object obj)
    {
        var info = obj as CameraRotationStackInfo;
        if (info == null)
        {
            return false;
        }
        // Unity's Vector3 == treats vectors within a tiny distance of each other as equal, so Find
        // can match a rotation that differs only by rounding noise.
        return rotation == info.rotation
            && base.Equals(obj);
    }

    public override int GetHashCode()
    {
        var hashCode = base.GetHashCode();
        hashCode = hashCode * -1521134295 + rotation.GetHashCode();
        return hashCode;
    }
}
