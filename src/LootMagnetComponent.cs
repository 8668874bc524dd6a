/*
 * Holds a Unity Collider reference on a Game entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Game]
public class LootMagnetComponent : IComponent {
    public Collider value;
}
