/*
 * Integrates each ship's moveSpeed toward its current cap while moving or rolling and toward zero
 * otherwise, then limits it while a knockback tween runs.
 */
using Entitas;
using UnityEngine;

public class UpdateShipMoveSpeed : IExecuteSystem
{
    private GameContext context;
    private IGroup<GameEntity> entities;
    private ShipConfig config;

    public UpdateShipMoveSpeed(Contexts contexts)
    {
        context = contexts.game;
        entities = context.GetGroup(GameMatcher.AllOf(GameMatcher.Direction, GameMatcher.MoveSpeed, GameMatcher.Ship));
    }

    public void Execute()
    {
        var dt = Time.deltaTime;
        foreach (var e in entities)
        {
            config = e.shipConfig.value;
            var deceleration = config.shipDeceleration;
            
            if (e.isMoving || e.isRolling)
            {
                var acceleration = config.shipAcceleration;
                // Below the cap it accelerates and stops at the cap: speed 4.5, acceleration 10,
                // dt 0.1 and cap 5 give 5, not 5.5. Above the cap, deceleration is added and
                // floored at the cap.
                if (e.moveSpeed.value < e.maxMoveSpeed.current)
                {
                    e.moveSpeed.value = Mathf.Min(e.moveSpeed.value + acceleration * dt, e.maxMoveSpeed.current);
                }
                else
                {
                    e.moveSpeed.value = Mathf.Max(e.moveSpeed.value + deceleration * dt, e.maxMoveSpeed.current);
                }
            }
            else
            {
                e.moveSpeed.value = Mathf.Max(e.moveSpeed.value + deceleration * dt, 0);
            }

            if (e.hasPositionTween)
            {
                // While a position tween runs, speed is held to the cap ×
                // shipKnockbackPenaltySpeedMultiplier.
                e.moveSpeed.value =
                    Mathf.Min(e.moveSpeed.value, e.maxMoveSpeed.current * config.shipKnockbackPenaltySpeedMultiplier);
            }
        }
    }
}
