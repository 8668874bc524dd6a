/*
 * Counts down the pending callbacks on every TimerCallback entity in the game and world contexts.
 * When a callback's time runs out, it is invoked and dropped from its entity's table.
 */
using Entitas;
using UnityEngine;

public class TimerCallbackHandler : IExecuteSystem
{
    private IGroup<GameEntity> gameEntities;
    private IGroup<WorldEntity> worldEntities;

    public TimerCallbackHandler(Contexts contexts)
    {
        gameEntities = contexts.game.GetGroup(GameMatcher.TimerCallback);
        worldEntities = contexts.world.GetGroup(WorldMatcher.TimerCallback);
    }

    public void Execute()
    {
        foreach (var entity in gameEntities)
        {
            if (entity.hasTimerCallback)
            {
                ProcessCallbackEntity(entity.timerCallback);
            }
        }

        foreach (var entity in worldEntities)
        {
            if (entity.hasTimerCallback)
            {
                ProcessCallbackEntity(entity.timerCallback);
            }
        }
    }

    private void ProcessCallbackEntity(TimerCallbackComponent timerCallback)
    {
        // Walking the table from the end lets RemoveAt delete the current entry without shifting
        // entries that are still to be visited.
        for (var i = timerCallback.infoTable.Count - 1; i >= 0; i--)
        {
            var callbackInfo = timerCallback.infoTable[i];

            // Paused entries keep their remaining time and are not counted down.
            if (callbackInfo.isPaused)
            {
                continue;
            }
            
            callbackInfo.timeToInvoke -= Time.deltaTime;

            // A callback fires on the frame its remaining time reaches zero or below. For example,
            // 0.05 left with a 0.1 s frame gives -0.05 and fires; the overshoot is not carried
            // anywhere.
            if (!(callbackInfo.timeToInvoke <= 0f))
            {
                continue;
            }
            
            // A null callback is allowed: nothing is invoked, but the entry is still removed.
            callbackInfo.targetCallback?.Invoke();
            timerCallback.infoTable.RemoveAt(i);
        }
    }
}
