/*
 * Eases tiltSpeed.value toward tiltSpeed.goal each frame. It uses acceleration when the speed must
 * grow in the same direction and deceleration when it must shrink or reverse. A separate center
 * deceleration applies when the tilt goal is near level. UpdateShipTiltAmount consumes the result.
 */
using Entitas;
using UnityEngine;

public class UpdateShipTiltSpeed : IExecuteSystem
{
    private GameContext context;
    private IGroup<GameEntity> entities;
    private ShipConfig config;

    public UpdateShipTiltSpeed(Contexts contexts)
    {
        context = contexts.game;
        entities = context.GetGroup(GameMatcher.AllOf(GameMatcher.Tilt, GameMatcher.TiltSpeed));
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            config = e.shipConfig.value;
            var tilt = e.tilt;
            var tiltSpeed = e.tiltSpeed;
            var dt = Time.deltaTime;
            var deceleration = 0f;
            var goal = tiltSpeed.goal;
            var value = tiltSpeed.value;
            
            // Opposite signs mean the speed has to reverse, so it brakes.
            if (goal * value < 0)
            {
                deceleration = config.shipTiltDeceleration;
                if (Mathf.Abs(tilt.goal) < config.shipTiltMinAngle)
                {
                    deceleration = config.shipTiltDecelerationCenter;
                }
            }
            else if (Mathf.Abs(tiltSpeed.value) < Mathf.Abs(tiltSpeed.goal))
            {
                deceleration = config.shipTiltAcceleration;
            }
            else if (Mathf.Abs(tiltSpeed.value) > Mathf.Abs(tiltSpeed.goal))
            {
                deceleration = config.shipTiltDeceleration;
                if (Mathf.Abs(tilt.goal) < config.shipTiltMinAngle)
                {
                    deceleration = config.shipTiltDecelerationCenter;
                }
            }

            // The step is mirrored for negative speeds, so the configured rates act on magnitude
            // in either direction.
            if (tiltSpeed.value < 0)
            {
                deceleration = -deceleration;
            }

            deceleration *= dt;

            var possibleValue = tiltSpeed.value + deceleration;

            // Overshooting snaps to the goal: value 10, goal 12, acceleration 100 and dt 0.05
            // would reach 15, so the value becomes 12.
            if ((tiltSpeed.value < tiltSpeed.goal && possibleValue > tiltSpeed.goal) ||
                (tiltSpeed.value > tiltSpeed.goal && possibleValue < tiltSpeed.goal))
            {
                tiltSpeed.value = tiltSpeed.goal;
            }
            else
            {
                tiltSpeed.value = possibleValue;
            }
        }
    }
}
