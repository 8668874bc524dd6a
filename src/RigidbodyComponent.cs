/*
 * Links a Game entity to a Unity Rigidbody; the class is sealed.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Sigtrap.Relays;

[Game]
public sealed class RigidbodyComponent : IComponent {
    public Rigidbody value;
}
