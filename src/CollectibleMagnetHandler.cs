/*
 * Steers each magnet event's source transform toward its target along a curving path. Each frame,
 * the travel direction turns toward the target at a rate from a turn-speed curve. The source then
 * moves along that direction at a rate from a move-speed curve; both curves are read at the
 * event's timer. Outside the World input state, the collectible's magnet is cancelled instead.
 */
using Entitas;
using UnityEngine;
using ProjectStar;

public class CollectibleMagnetHandler : IExecuteSystem
{
    IGroup<GameEntity> entities;

    LootDropConfig config;
    InputContext inputContext;
    public CollectibleMagnetHandler(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher.CollectibleMagnetEvent);
        config = GameConfig.Instance.lootDropConfig;
        inputContext = contexts.input;
    }

    public void Execute()
    {
        foreach (GameEntity magentEvent in entities)
        {
            if (magentEvent.hasTargetTransform == false
                || magentEvent.hasSourceTransform == false
                || magentEvent.targetTransform.value == null
                || magentEvent.sourceTransform.value == null)
            {
                continue;
            }

            if (inputContext.GetCurrentInputState() != InputState.World)
            {
                if (magentEvent.hasCollectibleReference)
                {
                    magentEvent.collectibleReference.value.CancelMagnet();
                }
                continue;
            }

            Transform targetTransform = magentEvent.targetTransform.value;
            Transform sourceTransform = magentEvent.sourceTransform.value;
            Vector3 currArcDir = magentEvent.direction.value;

            float dt = Time.deltaTime;

            Vector3 offsetDir = targetTransform.position - sourceTransform.position;
            offsetDir.Normalize();

            float turnSpeed = config.magnetTurnSpeedCurve.Evaluate(magentEvent.timer.elapsed) * config.magnetTurnSpeed;
            float moveSpeed = config.magnetMoveSpeedCurve.Evaluate(magentEvent.timer.elapsed) * config.magnetMoveSpeed;

            // Apply the curve to the direction for magnetism effect

            // Rotate towards travel dir
            float signAngle = Vector3.SignedAngle(currArcDir, offsetDir, Vector3.up);
            float absAngle = Mathf.Abs(signAngle);

            turnSpeed = signAngle < 0 ? -turnSpeed : turnSpeed;
            // The configured turn speed is treated as radians per second. Example: 2 rad/s gives
            // about 114.6°/s, so at dt 0.02 the step is about 2.3°.
            turnSpeed *= Mathf.Rad2Deg;

            float angleOverStep = turnSpeed * dt;
            // The step is capped at the remaining angle, so with 1° left the direction lands
            // exactly on the target line instead of overshooting.
            if (Mathf.Abs(angleOverStep) > absAngle)
            {
                angleOverStep = signAngle;
            }

            magentEvent.direction.value = Quaternion.AngleAxis(angleOverStep, Vector3.up) * magentEvent.direction.value;


            // Movement follows the turned direction rather than the straight line to the target,
            // which produces the arc.
            sourceTransform.position += magentEvent.direction.value * dt * moveSpeed;
        }

    }

}
