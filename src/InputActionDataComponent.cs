/*
 * Input-context component holding a Rewired InputActionEventData value.
 */
using Entitas;
using Rewired;

	[Input]
	public sealed class InputActionDataComponent : IComponent
	{
		public InputActionEventData value;
	}	
