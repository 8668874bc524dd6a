/*
 * Input-context component storing the integer id of an action.
 */
using Entitas;
using Rewired;

	[Input]
	public sealed class InputActionComponent : IComponent
	{
        public int actionId;
    }
