using Entitas;
using UnityEngine;

//Direction the entity is currently facing
[Game]
public class FacingComponent : IComponent {
    /// <summary>
    /// Unity vector for the current facing; the flags below hold the previous facing.
    /// </summary>
    public Vector3 value;

    /// <summary>
    /// Kept apart from value so that systems can tell left/right changes frame to frame.
    /// </summary>
    public bool wasFacingRight;
    public bool wasFacingBack;
}
