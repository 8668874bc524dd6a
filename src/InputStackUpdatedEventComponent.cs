/*
 * Unique input component carrying the previous and current InputState of a stack change.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

	[Input]
	[Unique]
	public class InputStackUpdatedEventComponent : IComponent
	{
        public InputState prev;
        public InputState curr;
    }
