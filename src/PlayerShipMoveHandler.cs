/*
 * Steers and propels player ships each frame. The stored turn speed rotates the ship about the up
 * axis, and the signed angle between its forward and the input direction sets a new turn speed
 * goal. That goal also drives the tilt goal, and forward travel is added to the velocity buffer.
 * Only goals are written here, so the turn applied this frame comes from the turn speed value
 * already stored.
 */
using Entitas;
using UnityEngine;

public class PlayerShipMoveHandler : IExecuteSystem
{
    private GameContext context;
    private IGroup<GameEntity> entities;
    private ShipConfig config;
    public PlayerShipMoveHandler(Contexts contexts)
    {
        context = contexts.game;
        entities = context.GetGroup(GameMatcher.AllOf
            (GameMatcher.CharacterController,
                GameMatcher.Direction,
                GameMatcher.MoveSpeed,
                GameMatcher.TurnSpeed,
                GameMatcher.PlayerShip
            )
        );

        config = AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipConfig;
    }

    public void Execute()
    {
        foreach (var entity in entities)
        {
            float dt = Time.deltaTime;
            
            Transform transform = entity.transform.value;
            // Turn in degrees for this frame: e.g. move speed 4, turn speed 30 and a cap of 100
            // give 100 (capped from 120) times dt.
            float turn = Mathf.Clamp(entity.moveSpeed.value * entity.turnSpeed.value, -config.CappedTurnSpeed, config.CappedTurnSpeed)  * dt;
            
            float angleDiff = 0;
            float absoluteAngleDiff = 0;
            if (entity.direction.value != Vector3.zero && entity.isMoving)
            {
                
                angleDiff = Vector3.SignedAngle(transform.forward, entity.direction.value, Vector3.up);
                absoluteAngleDiff = Mathf.Abs(angleDiff);
                if (absoluteAngleDiff > 0)
                {
                    entity.turnSpeed.goal = config.shipTurnSpeedMax;
                    if (angleDiff < 0)
                    {
                        entity.turnSpeed.goal = -config.shipTurnSpeedMax;
                    }
                    
                    if (absoluteAngleDiff < config.shipTurnSlowAngleThreshold)
                    {
                        // Inside the slow threshold the goal scales linearly with the angle: max
                        // 90, multiplier 0.5, threshold 30 and a 15 degree gap give 15*90*0.5/30 =
                        // 22.5.
                        entity.turnSpeed.goal = angleDiff * config.shipTurnSpeedMax * config.shipTurnSlowSpeedMultiplier / config.shipTurnSlowAngleThreshold;
                    }
                }
                else
                {
                    entity.turnSpeed.goal = 0;
                }
            }
            else
            {
                entity.turnSpeed.goal = 0;
            }
            
            transform.rotation = transform.rotation*Quaternion.AngleAxis(turn, Vector3.up);
            
            if (entity.hasTilt)
            {
                // Tilt follows the turn speed goal as a fraction of the maximum, so a goal of -45
                // with a maximum of 90 gives half the maximum tilt to the other side.
                float tiltFactor = entity.turnSpeed.goal / config.shipTurnSpeedMax;
                
                if (config.shipTiltDirectionInversed)
                {
                    tiltFactor = -tiltFactor;
                }
                
                entity.tilt.goal = tiltFactor * config.shipTiltAngleMax;
                
                if (Mathf.Abs(entity.tilt.goal) < config.shipTiltMinAngle)
                {
                    entity.tilt.goal = 0;
                }
            }
            
            // Forward travel is buffered only while the controller's object is active in the
            // hierarchy.
            if (entity.characterController.value.gameObject.activeInHierarchy)
            {
                entity.velocityBuffer.value += transform.forward * (entity.moveSpeed.value * dt);
            }
        }
    }
}
