using UnityEngine;

public static class FacingExtensions
{
    /// <summary>
    /// sin 45°, so each diagonal vector has unit length, for example (0.707, 0, 0.707).
    /// </summary>
    public const float sin45 = 0.707106781f;
    
    ///<summary>
    /// Shorthand for GetVector(facing, out _, out _)
    ///</summary>
    public static Vector3 GetVector(this Facing facing)
    {
        return GetVector(facing, out _, out _);
    }
    
    /// <summary>
    /// Converts this facing to vector 
    /// </summary>
    /// <param name="isFacingBack">Whether this facing is a "back facing" variant</param>
    /// <param name="isFacingRight">Whether this facing is a "right facing" variant</param>
    /// <returns>The vector associated with the supplied facing</returns>
    public static Vector3 GetVector(this Facing facing, out bool isFacingBack, out bool isFacingRight)
    {
        isFacingBack = false;
        isFacingRight = false;
        
        // Front is -Z and back is +Z; left is -X and right is +X.
        switch (facing)
        {
            case Facing.FRONTLEFT:
                return new Vector3(-sin45, 0f, -sin45);
            case Facing.FRONTRIGHT:
                isFacingRight = true;
                return new Vector3(sin45, 0f, -sin45);
            case Facing.BACKLEFT:
                isFacingBack = true;
                return new Vector3(-sin45, 0f, sin45);
            case Facing.BACKRIGHT:
                isFacingRight = true;
                isFacingBack = true;
                return new Vector3(sin45, 0f, sin45);
            case Facing.RANDOM:
                Debug.LogError("Function trying to convert \"Random\" facing into a vector is unimplemented.");
                return Vector3.zero;
        }
        
        // Any unhandled facing value yields a zero vector with both flags false.
        return Vector3.zero;
    }

    public static bool GetBackFacing(this Facing facing)
    {
        return facing == Facing.BACKLEFT || facing == Facing.BACKRIGHT;
    }

    public static bool GetRightFacing(this Facing facing)
    {
        return facing == Facing.FRONTRIGHT || facing == Facing.BACKRIGHT;
    }
}
