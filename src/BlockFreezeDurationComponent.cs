/*
 * Game component storing a single float duration for block freeze.
 */
using Entitas;

[Game]
public class BlockFreezeDurationComponent : IComponent
{
	public float duration;
}
