/*
 * Advances the elapsed time of every speed-tween entity by this frame's delta time on each
 * execute. It only adds to that value and touches nothing else.
 */
using UnityEngine;
using Entitas;
using ProjectStar;

public class UpdateSpeedTween : IExecuteSystem
{
    
    private GameContext gameContext;
    private IGroup<GameEntity> entities;

    public UpdateSpeedTween (Contexts contexts)
    {        
        gameContext = contexts.game;
        entities = gameContext.GetGroup(GameMatcher.AllOf(GameMatcher.SpeedTween));
    }    

    public void Execute()
    {        
        float dt = Time.deltaTime;
        foreach (GameEntity e in entities)
        {
            e.speedTween.elapsed += dt;
        }
    }
}
