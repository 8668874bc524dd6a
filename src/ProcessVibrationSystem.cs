/*
 * Turns vibration command entities in the input context into DOTween sequences that drive the
 * motors of Rewired players. The constructor sizes an InputVibrationContainer per player and per
 * motor. Initialize publishes it on the context and resets a player's entry whenever
 * ControllerManager reports that a controller was assigned or disconnected. Each Execute builds a
 * fade-in tween plus a hold interval for every requested motor, then destroys the command.
 * Sequences that have a custom id are kept in the container for StopVibrationSystem to replace;
 * the others call inputContext.StopVibration when they finish.
 */
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using Entitas;
using Gardaro;
using ProjectStar.Haptics;
using Rewired;
using UnityEngine;

public class ProcessVibrationSystem : IInitializeSystem, IExecuteSystem, ITearDownSystem
{
    readonly InputContext inputContext;

    IGroup<InputEntity> vibrationCommands;
    /// <summary>
    /// Shared per-player, per-motor state: the highest intensity written so far and the controlled
    /// sequences keyed by custom id.
    /// </summary>
    InputVibrationContainer inputVibrationContainer;
    /// <summary>
    /// Supplies minVibrationIntensity, the floor applied to any nonzero output.
    /// </summary>
    private ControllerFeedbackConfig inputVibrationConfig;

    public ProcessVibrationSystem(Contexts contexts)
    {
        var controllerManager = ControllerManager.Instance;
        inputContext = contexts.input;
        // Matches commands that carry vibration data, motor flags and a player id, and excludes
        // stop commands, which StopVibrationSystem handles.
        vibrationCommands = inputContext.GetGroup(InputMatcher.AllOf(
                InputMatcher.InputVibration,
                InputMatcher.InputMotor,
                InputMatcher.InputPlayerId)
            .NoneOf(InputMatcher.StopInputVibration)
        );
        // Sized from ControllerManager's player count; Rewired player ids later index it directly.
        inputVibrationContainer = new InputVibrationContainer(controllerManager.playerNum);
        inputVibrationConfig = GameConfig.Instance.inputVibrationConfig;
    }

    public void Initialize()
    {
        // Published as a context value, so StopVibrationSystem reads this same instance.
        inputContext.SetInputVibrationContainer(inputVibrationContainer);
        // Both events call ResetVibrationContainer for the player id, which creates the entry if
        // it is missing.
        ControllerManager.Instance.OnControllerAssigned.AddListener((connectedPlayerId) =>
        {
            Debug.Log(
                $"New Controller assigned ... prepare container for {connectedPlayerId}"
            );
            ResetVibrationContainer(inputVibrationContainer, connectedPlayerId);
        });
        ControllerManager.Instance.OnControllerDisconnected.AddListener((connectedPlayerId) =>
        {
            Debug.Log(
                $"Controller disconnected ... remove tweens for {connectedPlayerId}"
            );
            ResetVibrationContainer(inputVibrationContainer, connectedPlayerId);
        });

        // A sensitivity of 1 leaves intensities unscaled.
        inputContext.SetInputVibrationSensitivity(1f);
    }

    public void Execute()
    {
        // Reset(true) runs once per frame, before any command is processed.
        inputVibrationContainer.Reset(true);
        foreach (var vibrationCommand in vibrationCommands)
        {
            var vibrationData = vibrationCommand.inputVibration.value;
            // A command with no data is discarded and causes no vibration.
            if (vibrationData == null)
            {
                vibrationCommand.isDestroyed = true;
                continue;
            }

            var inputPlayerId = vibrationCommand.inputPlayerId.value;
            Player player = ReInput.players.GetPlayer(inputPlayerId);

            // inputVibrationId is not in the matcher but is read unconditionally, so whatever
            // creates a command must add it; an id of -1 marks an uncontrolled vibration.
            ProcessVibrationData(vibrationData, player, vibrationCommand.inputMotor.value,
                vibrationCommand.inputVibrationId.id
            );
            // Destroying the command after its tweens are scheduled makes it run only once.
            vibrationCommand.isDestroyed = true;
        }
    }

    /// <summary>
    /// Builds a linear tween from 0 up to rotationalData.intensity over fadeInDuration, on unscaled
    /// time, and writes each step to motor index 0 (left) or 1 (right). It returns null when
    /// intensity is at or below EPSILON, and the caller treats that as no vibration for the motor.
    /// vibSource is always null here.
    /// </summary>
    Tweener FadeVibration(Player player, int motor, VibrationData vibrationData, out AudioSource vibSource)
    {
        var rotationalData = vibrationData.rotationalData;
        var linearData = vibrationData.linearData;

        vibSource = null;

        
        var inputSensitivity = inputContext.inputVibrationSensitivity;

        // Index 0 maps to LeftMotor; any other value maps to RightMotor.
        var currMotor = (Motor)(motor == 0 ? Motor.LeftMotor : Motor.RightMotor);
        var vibrationItem = inputVibrationContainer[player.id, currMotor];

        if (rotationalData.intensity <= Constants.EPSILON)
        {
            return default;
        }
        var currIntensity = 0f;
        
        return DOTween.To(
                () => { return currIntensity; },
                x =>
                {
                    currIntensity = x;
                }, rotationalData.intensity, rotationalData.fadeInDuration)
            .SetUpdate(true)
            .SetEase(Ease.Linear)
            .OnUpdate(() =>
            {
                // Only the strongest effect on this motor writes. Example: with highestIntensity
                // at 0.6, a tween at 0.4 returns early, while one at 0.7 raises highestIntensity
                // to 0.7 and sets the motor.
                if (currIntensity < vibrationItem.highestIntensity)
                {
                    return;
                }

                vibrationItem.highestIntensity = Mathf.Max(currIntensity, vibrationItem.highestIntensity);
                // The shared sensitivity scales the output; a sensitivity of 0 gives 0 and skips
                // the write.
                var modifiedSpeed = currIntensity * inputSensitivity.value;
                if (modifiedSpeed <= Constants.EPSILON)
                {
                    return;
                }

                // A nonzero output is raised to at least the configured minimum. Example: with a
                // minimum of 0.2, intensity 0.5 times sensitivity 0.3 gives 0.15, which is sent as
                // 0.2.
                modifiedSpeed = Mathf.Max(inputVibrationConfig.minVibrationIntensity, modifiedSpeed);
                player.SetVibration(motor, modifiedSpeed);
            });
    }

    /// <summary>
    /// For each motor flag that is set, builds a sequence of the fade-in tween, a callback that
    /// raises a flag, and a hold interval. Once the flag is set, the sequence's OnUpdate keeps
    /// writing full intensity. The left and right branches differ only in the motor index.
    /// </summary>
    void ProcessVibrationData(VibrationData vibrationData, Player player, Motor motors, int customId)
    {
        var rotationalData = vibrationData.rotationalData;
        var fadeInDuration = rotationalData.fadeInDuration;
        var fadeOutDuration = rotationalData.fadeOutDuration;
        // The hold is whatever time remains after both fades, floored at 0. Example: duration 1.0,
        // fade-in 0.2 and fade-out 0.3 give a hold of 0.5; duration 0.4 with the same fades gives
        // 0.
        var totalHoldDuration = rotationalData.duration - fadeInDuration - fadeOutDuration;
        totalHoldDuration = Mathf.Max(totalHoldDuration, 0f);
        var inputSensitivity = inputContext.inputVibrationSensitivity;

        if (motors.HasFlag(Motor.LeftMotor))
        {
            var vibrateSequence = DOTween.Sequence();

            // Stays false during the fade-in, so the sequence's OnUpdate does not write full
            // intensity while the fade tween is still ramping up.
            var isStartUpdate = false;
            var vibrationItem = inputVibrationContainer[player.id, Motor.LeftMotor];

            var frontTween = FadeVibration(player, 0
                , vibrationData, out var vibSource);

            // A null tween means intensity is near zero, so nothing is stored or scheduled for
            // this motor.
            if (frontTween != null)
            {
                vibrateSequence
                    .SetUpdate(true)
                    .Append(frontTween)
                    .AppendCallback(() => isStartUpdate = true)
                    .AppendInterval(totalHoldDuration)
                    .OnUpdate(() =>
                    {
                        if (!isStartUpdate)
                        {
                            return;
                        }
                        // Reads the target intensity rather than a tweened value, so the hold
                        // stays at full strength.
                        var currSpeed = vibrationData.rotationalData.intensity;
                        if (currSpeed < vibrationItem.highestIntensity)
                        {
                            return;
                        }

                        vibrationItem.highestIntensity = Mathf.Max(currSpeed, vibrationItem.highestIntensity);
                        var modifiedSpeed = currSpeed * inputSensitivity.value;
                        if (modifiedSpeed <= Constants.EPSILON)
                        {
                            return;
                        }

                        modifiedSpeed = Mathf.Max(inputVibrationConfig.minVibrationIntensity, modifiedSpeed);
                        player.SetVibration(0, modifiedSpeed);
                    });

                // Custom-id sequences have auto-kill turned off and are stored by id, where
                // StopVibrationSystem later finds and kills them. The indexer overwrites any entry
                // with the same id.
                if (customId != -1)
                {
                    vibrateSequence.SetAutoKill(false);
                    inputVibrationContainer[player.id, Motor.LeftMotor].controlledSequences[customId] = vibrateSequence;
                }
                else
                {
                    // Uncontrolled sequences pass the same data, motor and id to
                    // inputContext.StopVibration once the hold ends.
                    vibrateSequence.AppendCallback(() => inputContext.StopVibration(player.id, vibrationData,
                        Motor.LeftMotor, customId, vibSource));
                }
            }
        }

        // Same steps for motor index 1.
        if (motors.HasFlag(Motor.RightMotor))
        {
            var vibrateSequence = DOTween.Sequence();

            var isStartUpdate = false;

            var vibrationItem = inputVibrationContainer[player.id, Motor.RightMotor];

            var backTween = FadeVibration(player, 1
                , vibrationData, out var vibSource);
            if (backTween != null)
            {
                vibrateSequence
                    .SetUpdate(true)
                    .Append(backTween)
                    .AppendCallback(() => isStartUpdate = true)
                    .AppendInterval(totalHoldDuration)
                    .OnUpdate(() =>
                    {
                        if (!isStartUpdate)
                        {
                            return;
                        }
                        var currSpeed = vibrationData.rotationalData.intensity;
                        if (currSpeed < vibrationItem.highestIntensity)
                        {
                            return;
                        }

                        vibrationItem.highestIntensity = Mathf.Max(currSpeed, vibrationItem.highestIntensity);
                        var modifiedSpeed = currSpeed * inputSensitivity.value;
                        if (modifiedSpeed <= Constants.EPSILON)
                        {
                            return;
                        }

                        modifiedSpeed = Mathf.Max(inputVibrationConfig.minVibrationIntensity, modifiedSpeed);
                        player.SetVibration(1, modifiedSpeed);
                    });

                if (customId != -1)
                {
                    vibrateSequence.SetAutoKill(false);
                    inputVibrationContainer[player.id, Motor.RightMotor].controlledSequences[customId] =
                        vibrateSequence;
                }
                else
                {
                    vibrateSequence.AppendCallback(() => inputContext.StopVibration(player.id, vibrationData,
                        Motor.RightMotor, customId, vibSource));
                }
            }
        }
    }

    /// <summary>
    /// Resets the player's motor data when it exists and otherwise adds a fresh entry, so the
    /// player has a slot after the call. A null container is ignored.
    /// </summary>
    private void ResetVibrationContainer(InputVibrationContainer container, int playerId)
    {
        if (container == null)
        {
            return;
        }
        var dict = container.container;

        if (dict.TryGetValue(playerId, out var vibrationData))
        {
            vibrationData.Reset();
        }
        else
        {
            dict.Add(playerId, new InputMotorVibrationData());
        }
    }

    private void UpdateActiveController(Player player, Controller controller)
    {
        Debug.Log($"Update active controller to {controller?.name} for player {player.id}");
    }

    /// <summary>
    /// Clears the last-active-controller-changed delegates on every Rewired player. The
    /// ControllerManager listeners added in Initialize are not removed here.
    /// </summary>
    public void TearDown()
    {
        var allPlayers = ReInput.players.AllPlayers;
        foreach (var player in allPlayers)
        {
            player.controllers.ClearLastActiveControllerChangedDelegates();
        }
    }
}
