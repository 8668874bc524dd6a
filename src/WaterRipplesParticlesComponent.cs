/*
 * Game component referencing a Unity ParticleSystem in its value field.
 */
using Entitas;
using UnityEngine;

[Game]
public class WaterRipplesParticlesComponent : IComponent
{
	public ParticleSystem value;
}
