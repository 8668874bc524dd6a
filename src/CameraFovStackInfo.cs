/*
 * One FOV stack entry, holding a multiplier on top of the base entry's type and persistence.
 */
using System;
using UnityEngine;

public class CameraFovStackInfo : CameraStackInfo
{
    public readonly float fovMultiplier = 1;

    public CameraFovStackInfo(float fovMultiplier, CameraStackInfoType infoType, bool persistent) : base(infoType, persistent)
    {
        this.fovMultiplier = fovMultiplier;
    }
	
	/// <summary>
	/// Equality is by value, and the stack's LinkedList.Find relies on it to locate entries. The
	/// tween duration, ease and callback are not compared.
	/// </summary>
	public override bool Equals(object obj)
	{
		var info = obj as CameraFovStackInfo;
		if (info == null)
		{
			return false;
		}
		return fovMultiplier == info.fovMultiplier
            && base.Equals(obj);
	}
	
	public override int GetHashCode()
	{
		var hashCode = base.GetHashCode();
		hashCode = hashCode * -1521134295 + fovMultiplier.GetHashCode();
		return hashCode;
	}
}
