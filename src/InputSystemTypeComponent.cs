/*
 * Unique input component for the current InputSystemType; changes to it are broadcast to listeners
 * on any entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

	[Input]
	[Unique]
	[Event(EventTarget.Any)]
	public class InputSystemTypeComponent : IComponent
	{
		public InputSystemType value;
	}
