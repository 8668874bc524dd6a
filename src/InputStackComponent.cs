/*
 * Unique input component holding the input stack; changes to it raise listener events on the
 * entity itself.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

	[Input]
	[Unique]
	[Event(EventTarget.Self)]
	public class InputStackComponent : IComponent
	{
		public InputStack value;
	}
