/*
 * Unique input component holding the per-player vibration tracking container.
 */
using Entitas;
 using ProjectStar.Haptics;
using Entitas.CodeGeneration.Attributes;
using Rewired;

	[Input]
[Unique]
	public class InputVibrationContainerComponent : IComponent
	{
		public InputVibrationContainer value;
	}
