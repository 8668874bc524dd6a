using UnityEngine;
using Entitas;

/// <summary>
/// Counts the infinity tower timer down each frame while it runs. At zero the run is out of time:
/// the timer pauses, the tower's game-over override is flagged OUT_OF_TIME and the game over is
/// raised.
/// </summary>
public class InfinityTowerTimerUpdater : IExecuteSystem
{
    GameContext context;
    public InfinityTowerTimerUpdater(Contexts contexts)
    {
        context = contexts.game;
    }

    public void Execute()
    {
        if (!context.hasInfinityTowerTimer)
        {
            return;
        }
        var timer = context.infinityTowerTimer;
        if (!timer.paused)
        {
            timer.secondsRemaining = Mathf.Max(0f, timer.secondsRemaining - Time.deltaTime);
            if (timer.secondsRemaining <= 0f)
            {
                timer.paused = true;
                if (context.hasGameOverNoSaveOverride)
                {
                    var gameOverOverride = context.gameOverNoSaveOverride;
                    context.ReplaceGameOverNoSaveOverride(gameOverOverride.targetPortal, gameOverOverride.gameOverOverrideFlags | GameOverOverrideFlags.OUT_OF_TIME);
                }
                context.CreateGameOverEvent();
            }
        }
    }
}
