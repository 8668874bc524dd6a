/*
 * Unique input component that holds a time of the last stack update and a frame count.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

	[Input]
	[Unique]
	public class InputStackLastUpdatedTimerComponent : IComponent
	{
        public float timeOfLastUpdate;
        public int framesSinceLastUpdate;
    }
