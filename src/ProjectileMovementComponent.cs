/*
 * Projectile speed, direction, movement type and an AnimationCurve speed graph.
 */
using Entitas;
using UnityEngine;

[Game]
public class ProjectileMovementComponent : IComponent {
    public float speed;
    public Vector3 direction;
    
    public ProjectileMovementType movementType;
    public AnimationCurve speedGraph;
}
