using HutongGames.PlayMaker;

/// <summary>
/// Set the time limit of the Infinity Tower Battle. Add a blank InfinityTowerTimerComponent to the Game entity if it doesn't exist, set it if it does. 
/// </summary>
[ActionCategory("Custom - Infinity Tower")]
[NoteAttribute("Note that the visual timer will take 1 second to tween to the proper value.")]
public class InfinityTowerSetTimer : InfinityTowerFSMActionBase
{
	public float timeInSeconds;

	public bool timerPaused;
	
	public override void OnEnter()
	{
		// Tweens from the current remaining time, or from 0 when no timer exists yet.
		float tweenStart = 0;
		if (Contexts.sharedInstance.game.hasInfinityTowerTimer)
		{
			tweenStart = Contexts.sharedInstance.game.infinityTowerTimer.secondsRemaining;
		}
		
		// Both timer values are set to timeInSeconds, which discards any time already remaining.
		Contexts.sharedInstance.game.ReplaceInfinityTowerTimer(timeInSeconds, timeInSeconds, timerPaused);
		manager.SetTimerDisplaySmooth(tweenStart, timeInSeconds, 1f);
		
		Finish();
	}
}
