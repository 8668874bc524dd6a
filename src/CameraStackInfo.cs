/*
 * Base for camera stack entries. infoType and persistent make up the entry's identity for
 * equality, while duration, ease and callback are set by the stack on each operation.
 */
using System;
using UnityEngine;

public abstract class CameraStackInfo
{
    public CameraStackInfoType infoType;
    public readonly bool persistent;
    public float _duration { get; set; }
    public DG.Tweening.Ease _ease { get; set; }
    public Action callback;

    public CameraStackInfo(CameraStackInfoType infoType, bool persistent)
    {
        this.infoType = infoType;
        this.persistent = persistent;
        // Defaults to an instant, linear transition until a stack operation overwrites these
        // values.
        _duration = 0;
        _ease = DG.Tweening.Ease.Linear;
    }
	
    public override bool Equals(object obj)
    {
        var info = obj as CameraStackInfo;
        if (info == null)
        {
            return false;
        }
        // Only infoType and persistent are compared here; subclasses add their own fields, and the
        // tween settings and callback never take part.
        return infoType == info.infoType
            && persistent == info.persistent;
    }
	
    public override int GetHashCode()
	{
		var hashCode = -1927886486;
		hashCode = hashCode * -1521134295 + infoType.GetHashCode();
		hashCode = hashCode * -1521134295 + persistent.GetHashCode();
		return hashCode;
	}
}
