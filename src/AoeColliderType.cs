/*
 * Picks one of three area-of-effect collider shapes: sphere, capsule or box, valued 0 to 2.
 */
using UnityEngine;

public enum AoeColliderType
{
    SPHERE,
    CAPSULE,
    BOX
}
