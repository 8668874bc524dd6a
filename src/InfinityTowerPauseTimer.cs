/*
 * PlayMaker action that sets the tower timer's paused flag to the chosen status.
 */
using HutongGames.PlayMaker;

[ActionCategory("Custom - Infinity Tower")]
public class InfinityTowerPauseTimer : InfinityTowerFSMActionBase
{
	public enum PauseEnum
	{
		PAUSED,
		UNPAUSED
	}
	
	public PauseEnum setToStatus;

	public override void OnEnter()
	{
		// With no timer component there is nothing to pause, so the action just finishes.
		if (!Contexts.sharedInstance.game.hasInfinityTowerTimer)
		{
			Finish();
			return;
		}
		
		var comp = Contexts.sharedInstance.game.infinityTowerTimer;
		switch (setToStatus)
		{
			case PauseEnum.PAUSED:
				comp.paused = true;
				break;
			case PauseEnum.UNPAUSED:
				comp.paused = false;
				break;
		}
		
		Finish();
	}
}
