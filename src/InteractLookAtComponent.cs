/*
 * Primary and secondary look-at Transforms, a view angle, and a candidate list whose initializer
 * runs only when the object is constructed.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;

public class InteractLookAtComponent : IComponent {
    public Transform lookAtTarget;
    public Transform secondaryLookAtTarget;
    public float viewAngle;
    public List<Transform> potentialTargets = new List<Transform>();
}
