/*
 * Drives sound and vibration for player ships from their movement state. ShipFeedbackState flags
 * record what is already playing, so each effect starts or stops once on a change instead of every
 * frame. Tilt creaking, the sailing loop with its vibration, and the boost sound with its
 * vibration are tracked independently. A killed ship stops its sailing effects and clears every
 * flag. Sailing vibrations use a hash of the player id and preset name, so each stop call matches
 * the call that started it.
 */
using Entitas;
using Entitas.Unity;
using ProjectStar;
using UnityEngine;

public class UpdateShipMoveFeedbacks : IExecuteSystem
{
    private GameContext gameContext;
    private AudioContext audioContext;
    private InputContext inputContext;
    private AudioConfig audioConfig;
    private IGroup<GameEntity> ships;

    public UpdateShipMoveFeedbacks(Contexts contexts)
    {
        gameContext = contexts.game;
        audioContext = contexts.audio;
        inputContext = contexts.input;
        audioConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig;
        ships = gameContext.GetGroup(GameMatcher.AllOf(GameMatcher.PlayerShip, GameMatcher.ShipFeedbackState));
    }

    public void Execute()
    {
        foreach (var ship in ships)
        {
            var shipFeedbackState = ship.shipFeedbackState;

            if (ship.isKilled)
            {
                // The sailing vibration is stopped only when the sail flag shows it was started.
                if (shipFeedbackState.value.HasFlag(ShipFeedbackState.ShipSail))
                {
                    ship.playerReference.players.IterateWithBuffer((entity, i) =>
                    {
                        var playerId = entity.playerId.value;
                        var hash = $"Player{playerId}_{VibrationPresetReferences.ShipSail}".GetHashCode();
                        inputContext.StopVibration(entity.playerId.value, VibrationPresetReferences.ShipSail,
                            ProjectStar.Haptics.Motor.BothMotor, hash);
                    });
                }
                shipFeedbackState.value = ShipFeedbackState.None;
                audioContext.StopSound(ship.id.value, audioConfig.shipSailing, 0.5f);
                continue;
            }
            
            var rollDegree = Mathf.Abs(ship.tilt.value);
            var shipConfig = ship.shipConfig.value;
            // The creak threshold is a fraction of the ship's max tilt; for example, 0.8 × 20° =
            // 16°.
            var rollThreshold = audioConfig.shipTiltThreshold * shipConfig.shipTiltAngleMax;
            // Creaking plays once on crossing; the flag clears only after the roll drops back
            // below the threshold, which lets the next crossing play again.
            if (rollDegree >= rollThreshold && !shipFeedbackState.value.HasFlag(ShipFeedbackState.ShipTilt))
            {
                audioContext.PlaySound(audioConfig.shipCreaking);
                shipFeedbackState.value |= ShipFeedbackState.ShipTilt;
            }
            else if (rollDegree < rollThreshold)
            {
                shipFeedbackState.value &= ~ShipFeedbackState.ShipTilt;
            }
            
            if (ship.isMoving
                && !shipFeedbackState.value.HasFlag(ShipFeedbackState.ShipSail))
            {
                audioContext.PlaySoundLooped(ship.id.value, audioConfig.shipSailing, ship.transform.value.position,
                    ship.maxMoveSpeed.actual / shipConfig.shipAcceleration);
                shipFeedbackState.value |= ShipFeedbackState.ShipSail;

                ship.playerReference.players.IterateWithBuffer((entity, i) =>
                {
                    var playerId = entity.playerId.value;
                    var hash = $"Player{playerId}_{VibrationPresetReferences.ShipSail}".GetHashCode();
                    inputContext.SetVibration(playerId, VibrationPresetReferences.ShipSail, ProjectStar.Haptics.Motor.BothMotor,
                        hash);
                });
            }
            else if (!ship.isMoving
                     && shipFeedbackState.value.HasFlag(ShipFeedbackState.ShipSail))
            {
                audioContext.StopSound(ship.id.value, audioConfig.shipSailing,
                    ship.moveSpeed.value / -shipConfig.shipDeceleration);
                shipFeedbackState.value &= ~ShipFeedbackState.ShipSail;
                
                ship.playerReference.players.IterateWithBuffer((entity, i) =>
                {
                    var playerId = entity.playerId.value;
                    var hash = $"Player{playerId}_{VibrationPresetReferences.ShipSail}".GetHashCode();
                    inputContext.StopVibration(playerId, VibrationPresetReferences.ShipSail,
                        ProjectStar.Haptics.Motor.BothMotor, hash);
                });
            }

            if (ship.hasShipBoost)
            {
                var boostComp = ship.shipBoost;
                var endTime = boostComp.boostTime + boostComp.boostDecayTime;
                
                // Boost effects play once per boost while lifetime is inside the boost curve; the
                // flag clears after the curve ends or when the component is gone.
                if (boostComp.lifetime <= endTime &&
                    !shipFeedbackState.value.HasFlag(ShipFeedbackState.ShipBoost))
                {
                    shipFeedbackState.value |= ShipFeedbackState.ShipBoost;
                    audioContext.PlaySound(audioConfig.shipSailingBoost);
                    ship.playerReference.players.IterateWithBuffer((player, i) =>
                    {
                        inputContext.SetVibration(player.playerId.value, VibrationPresetReferences.ShipBoost,
                            ProjectStar.Haptics.Motor.BothMotor);
                    });
                }
                else if (boostComp.lifetime > endTime)
                {
                    shipFeedbackState.value &= ~ShipFeedbackState.ShipBoost;
                }
            }
            else
            {
                shipFeedbackState.value &= ~ShipFeedbackState.ShipBoost;
            }
        }
    }
}
