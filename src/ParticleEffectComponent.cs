/*
 * Links a Game entity to a Unity ParticleSystem reference.
 */
using Entitas;
using UnityEngine;

[Game]
public class ParticleEffectComponent : IComponent {
    public ParticleSystem value;
}
