/*
 * Game component carrying a target Transform, an integer value and damage-text animation data.
 */
using Entitas;
using ProjectStar;
using UnityEngine;

[Game]
public class CollectibleCollectedEventComponent : IComponent
{
	public Transform target;
	public int value;
	public DamageTextAnimation textAnimationData;
}
