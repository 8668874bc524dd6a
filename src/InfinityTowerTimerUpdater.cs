using UnityEngine;
using Entitas;

/// <summary>
/// Counts the infinity tower timer down each frame while it runs, stopping at zero.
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
        }
    }
}
