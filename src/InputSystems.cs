	/// <summary>
	/// Groups the input systems into Entitas features that run in the order they were added: axis
	/// entity setup, Rewired input emission, action processing, the stack timer, command update and
	/// game command copy, cursor state, vibration start and stop, and finally events and cleanup.
	/// </summary>
	public class InputStackSystems : Feature
	{
		public InputStackSystems(Contexts contexts)
		{
			Add(new InputStackTimerHandler(contexts));
			Add(new UpdateInputCommands(contexts));
			Add(new GameInputStackCommandCreator(contexts));
		}
	}

	public class InputSystems : Feature
	{
		public InputSystems(Contexts contexts)
		{
			Add(new InitializeInputAxisEntities(contexts));
			Add(new RewiredEmitInputSystem(contexts));
			Add(new ProcessInputActions(contexts));
			Add(new InputStackSystems(contexts));
			Add(new UpdateCursorStateSystem(contexts));
			Add(new ProcessVibrationSystem(contexts));
			Add(new StopVibrationSystem(contexts));
			Add(new InputEventSystems(contexts));
			Add(new InputCleanupSystems(contexts));
		}
	}
