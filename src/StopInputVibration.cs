using HutongGames.PlayMaker;
using ProjectStar.Haptics;

/// <summary>
/// Stops all player vibrations on the input context.
/// </summary>
[ActionCategory("Custom - Input")]
public class StopInputVibration : FsmStateAction
{
	/// <summary>
	/// Seconds over which every player's vibration fades out on both motors; zero is passed
	/// straight through to the input context.
	/// </summary>
	public float fadeDuration;

	public override void OnEnter()
	{
		// Stops vibration for every player, not only the interactor, and the action always
		// finishes in the same frame.
		Contexts.sharedInstance.input.StopAllVibrationToAll(fadeDuration, Motor.BothMotor);

		Finish();
	}
}
