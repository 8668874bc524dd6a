/*
 * Holds a view entity's camera shake gains, velocity, and attack, sustain and decay times.
 */
using Cinemachine;
using Entitas;
using UnityEngine;

[View]
public class CameraShakeComponent : IComponent
{
	public float amplitudeGain;
	public float frequencyGain;

	public Vector3 velocity;

	public float attackTime;
	public float sustainTime;
	public float decayTime;
}
