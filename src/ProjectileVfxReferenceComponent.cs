/*
 * Holds a GameObject reference for a projectile VFX on a Game entity.
 */
using Entitas;
using UnityEngine;

[Game]
public class ProjectileVfxReferenceComponent : IComponent {
    public GameObject value;
}
