/*
 * Eases each entity's turnSpeed.value toward turnSpeed.goal, using shipTurnAcceleration when
 * growing in the same direction and shipTurnDeceleration when shrinking or reversing. It snaps to
 * the goal instead of overshooting. UpdateShipNavMeshAgent reads the value to rotate ships.
 */
using Entitas;
using UnityEngine;

public class UpdateShipTurnSpeed : IExecuteSystem
{
    private GameContext context;
    private IGroup<GameEntity> entities;
    private ShipConfig config;
    
    public UpdateShipTurnSpeed(Contexts contexts)
    {
        context = contexts.game;
        entities = context.GetGroup(GameMatcher.AllOf(GameMatcher.TurnSpeed));
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            config = e.shipConfig.value;
            var turnSpeed = e.turnSpeed;
            var dt = Time.deltaTime;
            var deceleration = 0f;

            var absValue = Mathf.Abs(turnSpeed.value);
            var absGoal = Mathf.Abs(turnSpeed.goal);
            
            if (turnSpeed.value * turnSpeed.goal < 0)
            {
                deceleration = config.shipTurnDeceleration;
            }
            else if (absValue < absGoal)
            {
                deceleration = config.shipTurnAcceleration;
            }
            else if (absValue > absGoal)
            {
                deceleration = config.shipTurnDeceleration;
            }

            // Negating the rate for negative speeds makes both rates apply to magnitude in either
            // turning direction.
            if (turnSpeed.value < 0)
            {
                deceleration = -deceleration;
            }

            deceleration *= dt;

            // With value 40, goal 50, acceleration 300 and dt 0.05 the step would give 55, so the
            // value becomes exactly 50.
            if ((turnSpeed.value < turnSpeed.goal && turnSpeed.value + deceleration > turnSpeed.goal) ||
                (turnSpeed.value > turnSpeed.goal && turnSpeed.value + deceleration < turnSpeed.goal))
            {
                turnSpeed.value = turnSpeed.goal;
            }
            else
            {
                turnSpeed.value += deceleration;
            }
        }
    }
}
