/*
 * Component shared by the input and game contexts that holds a command and an optional state;
 * entities carrying it are destroyed during cleanup.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

	[Input, Game]
	[Cleanup(CleanupMode.DestroyEntity)]
	public class InputStateCommandComponent : IComponent
	{
		public InputStateCommand value;
		public InputState? state;
	}
