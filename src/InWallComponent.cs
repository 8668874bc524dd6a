/*
 * Game component holding an array of Transforms, which may be empty or null.
 */
using Entitas;
using UnityEngine;

[Game]
public class inWallComponent : IComponent {
    public Transform[] transform;
}
