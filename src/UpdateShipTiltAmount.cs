/*
 * Moves each entity's roll toward tilt.goal using tiltSpeed, and sets tiltSpeed.goal for
 * UpdateShipTiltSpeed to chase. It then applies the clamped roll as the local Z rotation of the
 * graphic container, or of the entity's transform when there is no container.
 */
using Entitas;
using UnityEngine;

public class UpdateShipTiltAmount : IExecuteSystem
{
    private GameContext context;
    private IGroup<GameEntity> entities;
    private ShipConfig config;

    public UpdateShipTiltAmount(Contexts contexts)
    {
        context = contexts.game;
        entities = context.GetGroup(GameMatcher.AllOf(GameMatcher.Tilt, GameMatcher.TiltSpeed));
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            config = e.shipConfig.value;
            var objTf = e.transform.value;
            if (e.hasGraphicObjContainer)
            {
                objTf = e.graphicObjContainer.graphic.transform;
            }

            var tilt = e.tilt;
            var tiltSpeed = e.tiltSpeed;
            var diff = tilt.goal - tilt.value;
            // The speed limit grows with max move speed but never drops below 72; with actual 2 it
            // is 144, and accelerationDistance is about 6.0.
            var absMaxTiltSpeed = Mathf.Max(e.maxMoveSpeed.actual * 72f, 72f);
            var accelerationDistance = absMaxTiltSpeed * 0.0417f;

            if (Mathf.Abs(diff) > config.shipTiltMinAngleDelta)
            {
                // Near the goal, the speed goal shrinks in proportion to the remaining distance,
                // further scaled by shipTiltSlowAngleMultiplier unless the goal is near level.
                // Farther away it is the full limit toward the goal.
                if (Mathf.Abs(diff) < accelerationDistance)
                {
                    float angleMultiplier = config.shipTiltSlowAngleMultiplier;
                    if (Mathf.Abs(tilt.goal) < config.shipTiltMinAngle)
                    {
                        angleMultiplier = 1;
                    }

                    tiltSpeed.goal = diff / accelerationDistance * angleMultiplier * absMaxTiltSpeed;
                }
                else if (tilt.value < tilt.goal)
                {
                    tiltSpeed.goal = absMaxTiltSpeed;
                }
                else if (tilt.value > tilt.goal)
                {
                    tiltSpeed.goal = -absMaxTiltSpeed;
                }
            }
            else
            {
                tiltSpeed.goal = 0;
            }

            var possibleValue = tilt.value + tiltSpeed.value * Time.deltaTime;

            // Snaps to the goal on overshoot and zeroes the speed goal, so the roll never passes
            // the goal in one step.
            if ((tilt.value < tilt.goal && possibleValue > tilt.goal) ||
                (tilt.value > tilt.goal && possibleValue < tilt.goal))
            {
                tilt.value = tilt.goal;
                tiltSpeed.goal = 0;
            }
            else
            {
                tilt.value = possibleValue;
            }

            tilt.value = Mathf.Clamp(tilt.value, -config.shipTiltAngleMax, config.shipTiltAngleMax);
            objTf.localRotation = Quaternion.Euler(0, 0, tilt.value);
        }
    }
}
