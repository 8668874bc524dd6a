using Entitas;
using UnityEngine;

//Lists projectile entity SphereCollider information.
[Game]
public class ProjectileColliderInfoComponent : IComponent {
    /// <summary>
    /// coll hits entities, while obstacleColl is the separate sphere for obstacles.
    /// </summary>
    public SphereCollider coll;
    public SphereCollider obstacleColl;
}
