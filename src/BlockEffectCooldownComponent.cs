/*
 * Game component storing the remaining float duration of a block-effect cooldown.
 */
using UnityEngine;
using Entitas;

[Game]
public class BlockEffectCooldownComponent : IComponent
{
	public float durationRemaining;
}
