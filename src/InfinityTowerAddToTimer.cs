/*
 * PlayMaker action that extends the infinity tower timer component on the game context by
 * timeToAdd, sets its paused flag, and has the manager tween the displayed time.
 */
using HutongGames.PlayMaker;

/// <summary>
/// Adds to the infinity tower timer, creating the timer if it doesn't exist yet. 
/// </summary>
[ActionCategory("Custom - Infinity Tower")]
[NoteAttribute("Note that the visual timer will take 1 second to tween to the proper value.")]
public class InfinityTowerAddToTimer : InfinityTowerFSMActionBase
{
	public float timeToAdd;
	public bool timerPaused;


	public override void OnEnter()
	{
		// These defaults cover a new timer, whose display tweens from 0 up to timeToAdd.
		float tweenStart = 0;
		float tweenDest = timeToAdd;

		if (Contexts.sharedInstance.game.hasInfinityTowerTimer)
		{
			var game = Contexts.sharedInstance.game;

			var timer = game.infinityTowerTimer;

			// Example: 30 seconds remaining plus timeToAdd 15 stores 45 and tweens the display
			// from 30 to 45.
			var newSeconds = timer.secondsRemaining + timeToAdd;
			tweenStart = timer.secondsRemaining;

			timer.secondsRemaining = newSeconds;
			timer.paused = timerPaused;

			tweenDest = newSeconds;
		}
		else
		{
			Contexts.sharedInstance.game.ReplaceInfinityTowerTimer(timeToAdd, timeToAdd, timerPaused);
		}

		manager.SetTimerDisplaySmooth(tweenStart, tweenDest, 1f);
		Finish();
	}
}
