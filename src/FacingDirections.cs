/*
 * Pairs a facing direction vector with a flag for facing right.
 */
using UnityEngine;

public struct FacingDirections
{
    public Vector3 direction;
    public bool facingRight;

    public FacingDirections(Vector3 dir, bool right)
    {
        direction   = dir;
        facingRight = right;
    }
}
