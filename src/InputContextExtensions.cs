using System.Collections.Generic;
using ProjectStar.Haptics;
using UnityEngine;

/// <summary>
/// Input state stack commands, rumble commands and cursor visibility on the input context.
/// </summary>
public static class InputContextExtensions
{
    /// <summary>
    /// The top of the input stack; None when the stack is empty.
    /// </summary>
    public static InputState GetCurrentInputState(this InputContext context)
    {
        return context.inputStack.value.Peek();
    }

    /// <summary>
    /// Applies the command to the input stack at once and records it as an InputStateCommand
    /// entity, which GameInputStackCommandCreator copies into the game context and cleanup
    /// destroys. Push adds state; Pop removes state wherever it sits, or the top when no state is
    /// given; Set empties the stack and pushes state; Refresh leaves the stack as it is. Each
    /// command raises InputStackUpdatedEvent with the states before and after, and restarts the
    /// stack timer.
    /// </summary>
    public static InputEntity CreateInputStateCommand(this InputContext context, InputStateCommand command, InputState? state = null)
    {
        var stack = context.inputStack.value;
        var prev = stack.Peek();

        switch (command)
        {
            case InputStateCommand.Push:
                stack.Push(state.Value);
                break;
            case InputStateCommand.Pop:
                if (state.HasValue)
                    stack.Pop(state.Value);
                else
                    stack.Pop();
                break;
            case InputStateCommand.Set:
                stack.Clear();
                stack.Push(state.Value);
                break;
        }

        context.ReplaceInputStack(stack);
        context.ReplaceInputStackUpdatedEvent(prev, stack.Peek());

        // The timer entity is made by InputStackTimerHandler when the systems initialize; a
        // command given before that has no timer to restart.
        if (context.hasInputStackLastUpdatedTimer)
        {
            context.inputStackLastUpdatedTimer.timeOfLastUpdate = Time.time;
            context.inputStackLastUpdatedTimer.framesSinceLastUpdate = 0;
        }

        var entity = context.CreateEntity();
        entity.AddInputStateCommand(command, state);
        return entity;
    }

    public static void ShowCursor(this InputContext context)
    {
        context.ReplaceCursor(true);
    }

    public static void HideCursor(this InputContext context)
    {
        context.ReplaceCursor(false);
    }

    /// <summary>
    /// Queues a rumble for ProcessVibrationSystem. A preset that the config does not hold (or
    /// vibration turned off) gives null data, and that command is dropped by the system. An id
    /// other than -1 keeps the rumble running until a stop with the same id.
    /// </summary>
    public static InputEntity SetVibration(this InputContext context, int playerId, VibrationPresetReferences preset, Motor motor = Motor.BothMotor, int id = -1)
    {
        return context.SetVibration(playerId, GameConfig.Instance.inputVibrationConfig.GetPreset(preset, playerId), motor, id);
    }

    public static InputEntity SetVibration(this InputContext context, int playerId, VibrationData vibrationData, Motor motor = Motor.BothMotor, int id = -1)
    {
        var entity = context.CreateEntity();
        entity.AddInputPlayerId(playerId);
        entity.AddInputVibration(vibrationData);
        entity.AddInputMotor(motor);
        entity.AddInputVibrationId(id);
        return entity;
    }

    /// <summary>
    /// One command for each player that the vibration container tracks.
    /// </summary>
    public static void SetVibrationToAll(this InputContext context, VibrationPresetReferences preset, Motor motor = Motor.BothMotor, int id = -1)
    {
        foreach (var playerId in context.inputVibrationContainer.value.container.Keys)
        {
            context.SetVibration(playerId, preset, motor, id);
        }
    }

    public static void SetVibrationToAll(this InputContext context, VibrationData vibrationData, Motor motor = Motor.BothMotor, int id = -1)
    {
        foreach (var playerId in context.inputVibrationContainer.value.container.Keys)
        {
            context.SetVibration(playerId, vibrationData, motor, id);
        }
    }

    /// <summary>
    /// Queues a fade-out for StopVibrationSystem, which fades from the data's intensity over its
    /// fadeOutDuration, kills the rumble started under the same id and stops source. With no data
    /// there is nothing to fade, and no command is made.
    /// </summary>
    public static InputEntity StopVibration(this InputContext context, int playerId, VibrationData vibrationData, Motor motor = Motor.BothMotor, int id = -1, AudioSource source = null)
    {
        if (vibrationData == null)
            return null;

        var entity = context.SetVibration(playerId, vibrationData, motor, id);
        entity.isStopInputVibration = true;
        if (source != null)
            entity.AddAudioSource(source);
        return entity;
    }

    public static InputEntity StopVibration(this InputContext context, int playerId, VibrationPresetReferences preset, Motor motor = Motor.BothMotor, int id = -1)
    {
        return context.StopVibration(playerId, GameConfig.Instance.inputVibrationConfig.GetPreset(preset, playerId), motor, id);
    }

    public static void StopVibrationToAll(this InputContext context, VibrationPresetReferences preset, Motor motor = Motor.BothMotor, int id = -1)
    {
        foreach (var playerId in context.inputVibrationContainer.value.container.Keys)
        {
            context.StopVibration(playerId, preset, motor, id);
        }
    }

    /// <summary>
    /// Fades the strongest level felt on each motor of every player down to 0 over fadeDuration;
    /// the stop given under each tracked id also kills the rumble running under it.
    /// </summary>
    public static void StopAllVibrationToAll(this InputContext context, float fadeDuration, Motor motor = Motor.BothMotor)
    {
        var container = context.inputVibrationContainer.value;
        foreach (var playerId in container.container.Keys)
        {
            foreach (var currMotor in new[] { Motor.LeftMotor, Motor.RightMotor })
            {
                if (!motor.HasFlag(currMotor))
                    continue;

                var item = container[playerId, currMotor];
                var fade = new VibrationData();
                fade.rotationalData.intensity = item.highestIntensity;
                fade.rotationalData.fadeOutDuration = fadeDuration;
                foreach (var id in new List<int>(item.controlledSequences.Keys))
                {
                    context.StopVibration(playerId, fade, currMotor, id);
                }
                context.StopVibration(playerId, fade, currMotor);
            }
        }
    }
}
