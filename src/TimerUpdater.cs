/*
 * Advances the elapsed time of every Timer in the game and GUI contexts. Delta time is read once,
 * so both groups get the same amount.
 */
using Entitas;
using UnityEngine;

public class TimerUpdater : IExecuteSystem
{
    private IGroup<GameEntity> entities;
    private IGroup<GUIEntity> GUITimerEntities;
    
    public TimerUpdater(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher.Timer);
        GUITimerEntities = contexts.gUI.GetGroup(GUIMatcher.Timer);
    }
    
    public void Execute()
    {
        var deltaTime = Time.deltaTime;

        foreach (var e in entities)
        {
            // Elapsed only grows here; nothing in this system stops or resets a timer.
            e.timer.elapsed += deltaTime;
        }
        
        foreach (var e in GUITimerEntities)
        {
            e.timer.elapsed += deltaTime;
        }
    }

}
