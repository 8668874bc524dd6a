/*
 * Input-context component tagging an entity with an integer player id.
 */
using Entitas;

	[Input]
	public sealed class InputPlayerIdComponent : IComponent
	{
        public int value;
    }
