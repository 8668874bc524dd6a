/*
 * Sets each player-controlled ship's speed caps from its players' input. If any player is
 * sprinting, the ship sprints at shipMaxSprintSpeed; otherwise it uses maxMoveSpeed.original.
 * maxMoveSpeed.current then scales that value by the strongest stick input among the players.
 */
using Entitas;
using UnityEngine;

public class UpdateShipMaxMoveSpeed : IExecuteSystem
{
    private InputContext inputContext;
    private IGroup<GameEntity> entities;
    private float shipSprintSpeed;
    
    public UpdateShipMaxMoveSpeed(Contexts contexts)
    {
        inputContext = contexts.input;
        entities = contexts.game.GetGroup(GameMatcher
            .AllOf(GameMatcher.PlayerControlled, GameMatcher.MaxMoveSpeed, GameMatcher.PlayerReference));
        shipSprintSpeed = AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipMaxSprintSpeed;
    }

    public void Execute()
    {
        foreach (var entity in entities)
        {
            Vector2 accumulatedInput = Vector2.zero;
            var sprintingState = false;
            foreach (var player in entity.playerReference.players)
            {
                var playerId = player.playerId.value;
                var moveInput = inputContext.GetEntityWithInputAxis(playerId).inputAxis;
                var input = new Vector2(moveInput.x, moveInput.y);
                // Keeps the single largest input vector instead of summing them, so two players
                // steering together do not add up.
                if (input.sqrMagnitude > accumulatedInput.sqrMagnitude)
                {
                    accumulatedInput = input;
                }

                if (player.isSprinting)
                {
                    sprintingState = true;
                }
            }

            entity.isSprinting = sprintingState;
            entity.maxMoveSpeed.actual = sprintingState ? shipSprintSpeed : entity.maxMoveSpeed.original;
            
            // Scale by clamped stick magnitude, so that keyboard/no input behaves the same 
            accumulatedInput = Vector2.ClampMagnitude(accumulatedInput, 1f);

            // Maps the clamped magnitude 0..1 to 20%..100% of actual: half stick gives 0.6 ×
            // actual, and no input still gives 0.2 × actual.
            entity.maxMoveSpeed.current =
                entity.maxMoveSpeed.actual * Mathf.Lerp(0.2f, 1f, accumulatedInput.magnitude);
        }
    }
}
