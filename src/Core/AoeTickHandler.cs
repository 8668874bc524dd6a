/*
 * Counts down each active AOE's tick timer. When the timer reaches zero, it raises the ticking-hit
 * flag for AoeHitResolver to consume in the same frame and restarts the timer. Inactive AOEs are
 * left out of the group, so they stop ticking.
 */
using UnityEngine;
using Entitas;

namespace Core
{
    public class AoeTickHandler : IExecuteSystem
    {
        private GameContext context;
        private IGroup<GameEntity> entities;

        public AoeTickHandler(Contexts contexts)
        {
            context = contexts.game;
            entities = context.GetGroup(GameMatcher.AllOf(GameMatcher.AoeInfo, GameMatcher.AoeTick).NoneOf(GameMatcher.Inactive));
        }

        public void Execute()
        {
            foreach(GameEntity e in entities)
            {
                AoeInfo info = e.aoeInfo.value;
                info.currTickTime -= Time.deltaTime;
                if(info.currTickTime <= 0)
                {
                    e.isAoeTickingHit = true;
                    // Overshoot is dropped: a timer at −0.01 restarts at the full tickTime.
                    info.currTickTime = info.tickTime;
                }
            }
        }
    }
}
