/*
 * Pairs a NavMesh speed and an acceleration as two floats on a Game entity.
 */
using Entitas;
using UnityEngine;

[Game]
public class OriginalNavMeshSpeedComponent : IComponent {
    public float speed;
    public float acceleration;
}
