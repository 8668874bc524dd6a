/*
 * Handles stop commands. For every requested motor it fades the recorded intensity down to zero
 * over fadeOutDuration, then stops the optional AudioSource and the player's vibration, and it
 * destroys the command. It reads the InputVibrationContainer that ProcessVibrationSystem publishes
 * on the input context. For a custom id, the new fade-out kills the stored controlled sequence and
 * takes its slot. It also removes that entry from the container when it is itself killed.
 */
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using DG.Tweening.Core;
using Entitas;
using ProjectStar.Haptics;
using Rewired;
using UnityEngine;

public class StopVibrationSystem : IExecuteSystem
{
    readonly InputContext inputContext;
    IGroup<InputEntity> vibrationCommands;
    private ControllerFeedbackConfig inputVibrationConfig;

    public StopVibrationSystem(Contexts contexts)
    {
        inputContext = contexts.input;
        // Only StopInputVibration is matched, but player id, vibration data, motor and vibration
        // id are read unconditionally, so every stop command must carry all of them; AudioSource
        // is optional.
        vibrationCommands = inputContext.GetGroup(InputMatcher.AllOf(
                InputMatcher.StopInputVibration
            )
        );
        inputVibrationConfig = GameConfig.Instance.inputVibrationConfig;
    }

    public void Execute()
    {
        foreach (var vibrationCommand in vibrationCommands)
        {
            var inputPlayerId = vibrationCommand.inputPlayerId.value;
            Player player = ReInput.players.GetPlayer(inputPlayerId);

            var vibrationData = vibrationCommand.inputVibration.value;
            var source = vibrationCommand.hasAudioSource ? vibrationCommand.audioSource.value : null;
            ProcessVibrationData(vibrationData, player, vibrationCommand.inputMotor.value,
                vibrationCommand.inputVibrationId.id, source);
            // Destroying the command right after scheduling makes each stop run only once.
            vibrationCommand.isDestroyed = true;
        }
    }

    /// <summary>
    /// Returns null when intensity is at or below EPSILON, or when the container has no item for
    /// this player and motor. Otherwise it records the intensity as the motor's highest and returns
    /// a linear tween from that intensity to 0 over fadeOutDuration, on unscaled time.
    /// </summary>
    Tweener FadeVibration(Player player, int motor, VibrationData vibrationData, AudioSource source)
    {
        var rotationalData = vibrationData.rotationalData;
        var linearData = vibrationData.linearData;

        var inputSensitivity = inputContext.inputVibrationSensitivity;
        var vibrationItims = inputContext.inputVibrationContainer.value;

        var currMotor = (Motor)(motor == 0 ? Motor.LeftMotor : Motor.RightMotor);
        var vibrationItem = vibrationItims[player.id, currMotor];

        var currIntensity = rotationalData.intensity;

        if (currIntensity <= Constants.EPSILON || vibrationItem == null)
        {
            return default;
        }

        vibrationItem.highestIntensity = Mathf.Max(currIntensity, vibrationItem.highestIntensity);
        var modifiedSpeed = (currIntensity * inputSensitivity.value);
        modifiedSpeed = inputSensitivity.value <= Constants.EPSILON
            ? 0
            : Mathf.Max(inputVibrationConfig.minVibrationIntensity, modifiedSpeed);
        return
            DOTween.To(
                    () => { return currIntensity; },
                    x =>
                    {
                        currIntensity = x;
                    }, 0, rotationalData.fadeOutDuration)
                .SetUpdate(true)
                .SetEase(Ease.Linear)
                .OnUpdate(() =>
                {
                    // Uses the same gate as the fade-in: a step writes only while it is at least
                    // the motor's stored highest intensity.
                    if (currIntensity < vibrationItem.highestIntensity)
                    {
                        return;
                    }

                    vibrationItem.highestIntensity = Mathf.Max(currIntensity, vibrationItem.highestIntensity);
                    // Unlike the fade-in, this applies no minVibrationIntensity floor, so the
                    // output can reach zero.
                    var modifiedSpeed = (currIntensity * inputSensitivity.value);
                    player.SetVibration(motor, modifiedSpeed);
                });
    }

    /// <summary>
    /// For every requested motor, appends a callback after the fade-out tween that stops the
    /// source, if there is one, and calls player.StopVibration.
    /// </summary>
    void ProcessVibrationData(VibrationData vibrationData, Player player, Motor motors, int customId,
        AudioSource source)
    {
        var vibrationItems = inputContext.inputVibrationContainer.value;
        if (motors.HasFlag(Motor.LeftMotor))
        {
            var vibrateSequence = DOTween.Sequence();

            var frontTween = FadeVibration(player, 0, vibrationData, source);
            if (frontTween != null)
            {
                vibrateSequence
                    .SetUpdate(true)
                    .Append(frontTween)
                    .AppendCallback(() =>
                    {
                        if (source != null)
                        {
                            source.Stop();
                        }

                        player.StopVibration();
                    });

                // With a controlled id, a missing motor item returns from the whole method, so a
                // right-motor request in the same command is not processed.
                if (customId != -1)
                {
                    var vibrationItem = vibrationItems[player.id, Motor.LeftMotor];
                    if (vibrationItem == null)
                    {
                        Debug.Log("Didnt trigger this left vibration before ... do not do anything.");
                        return;
                    }

                    var controlledSeq = vibrationItem.controlledSequences;
                    // Registered before the lookup, so whenever this sequence is killed it removes
                    // the id's entry.
                    vibrateSequence.OnKill(() => controlledSeq.Remove(customId));
                    // When no sequence is stored under the id, the fade-out still runs but is not
                    // stored.
                    if (!controlledSeq.TryGetValue(customId, out var existSequence))
                    {
                        return;
                    }

                    // Kill existed tween
                    existSequence.Kill(false);
                    // The fade-out takes the killed sequence's slot, so a later stop with the same
                    // id kills this fade instead.
                    controlledSeq[customId] = vibrateSequence;
                }
            }
        }

        // Same steps for motor index 1; a missing item here also ends the method.
        if (motors.HasFlag(Motor.RightMotor))
        {
            var vibrateSequence = DOTween.Sequence();

            var backTween = FadeVibration(player, 1, vibrationData, source);
            if (backTween != null)
            {
                vibrateSequence.SetUpdate(true).Append(backTween).AppendCallback(() =>
                {
                    if (source != null)
                    {
                        source.Stop();
                    }

                    player.StopVibration();
                });
                if (customId != -1)
                {
                    var vibrationItem = vibrationItems[player.id, Motor.RightMotor];
                    if (vibrationItem == null)
                    {
                        Debug.Log("Didnt trigger this right vibration before ... do not do anything.");
                        return;
                    }

                    var controlledSeq = vibrationItem.controlledSequences;
                    vibrateSequence.OnKill(() => controlledSeq.Remove(customId));
                    if (!controlledSeq.TryGetValue(customId, out var existSequence))
                    {
                        return;
                    }

                    // Kill existed tween
                    existSequence.Kill(false);
                    controlledSeq[customId] = vibrateSequence;
                }
            }
        }
    }
}
