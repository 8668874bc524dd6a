/*
 * Game component storing two local-space capsule endpoint positions.
 */
using UnityEngine;
using Entitas;

[Game]
public class CapsuleComponent : IComponent
{
	public Vector3 localPoint0;
	public Vector3 localPoint1;
}
