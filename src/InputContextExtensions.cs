using ProjectStar.Haptics;
using UnityEngine;

/// <summary>
/// Input context helpers: the input state stack and its commands, vibration commands for
/// ProcessVibrationSystem and StopVibrationSystem, and the cursor.
/// </summary>
public static class InputContextExtensions
{
    /// <summary>
    /// The state on top of the input stack; None when the stack is empty.
    /// </summary>
    public static InputState GetCurrentInputState(this InputContext context)
    {
        return context.inputStack.value.Peek();
    }

    /// <summary>
    /// Applies the command to the input stack at once: Push adds the state, Pop removes the given
    /// state wherever it sits (the top one without a state), Set leaves only the state, Refresh
    /// changes nothing. Every command raises InputStackUpdatedEvent, restarts the stack's update
    /// timer and leaves a command entity that GameInputStackCommandCreator copies to the game.
    /// </summary>
    public static InputEntity CreateInputStateCommand(this InputContext context, InputStateCommand command, InputState? state = null)
    {
        var stack = context.inputStack.value;
        var prev = stack.Peek();
        switch (command)
        {
            case InputStateCommand.Push:
                stack.Push(state.GetValueOrDefault());
                break;
            case InputStateCommand.Pop:
                if (state.HasValue)
                {
                    stack.Pop(state.Value);
                }
                else
                {
                    stack.Pop();
                }
                break;
            case InputStateCommand.Set:
                stack.Clear();
                stack.Push(state.GetValueOrDefault());
                break;
        }

        context.ReplaceInputStackUpdatedEvent(prev, stack.Peek());
        context.ReplaceInputStackLastUpdatedTimer(Time.time, 0);

        var entity = context.CreateEntity();
        entity.AddInputStateCommand(command, state);
        return entity;
    }

    public static void SetVibration(this InputContext context, int playerId, VibrationPresetReferences preset, Motor motor = Motor.BothMotor, int customId = -1)
    {
        context.SetVibration(playerId, GetPreset(preset, playerId), motor, customId);
    }

    /// <summary>
    /// A custom id other than -1 keeps the vibration running until a stop with the same id.
    /// </summary>
    public static void SetVibration(this InputContext context, int playerId, VibrationData vibration, Motor motor = Motor.BothMotor, int customId = -1)
    {
        CreateVibrationCommand(context, playerId, vibration, motor, customId);
    }

    public static void SetVibrationToAll(this InputContext context, VibrationPresetReferences preset, Motor motor, int customId = -1)
    {
        for (int playerId = 0; playerId < ControllerManager.Instance.playerNum; playerId++)
        {
            context.SetVibration(playerId, preset, motor, customId);
        }
    }

    public static void SetVibrationToAll(this InputContext context, VibrationData vibration, Motor motor, int customId = -1)
    {
        for (int playerId = 0; playerId < ControllerManager.Instance.playerNum; playerId++)
        {
            context.SetVibration(playerId, vibration, motor, customId);
        }
    }

    public static void StopVibration(this InputContext context, int playerId, VibrationPresetReferences preset, Motor motor, int customId = -1)
    {
        context.StopVibration(playerId, GetPreset(preset, playerId), motor, customId);
    }

    /// <summary>
    /// Fades the vibration out; the audio source, if any, stops with it. Without vibration data
    /// (vibration off, or no such preset) there is nothing to stop.
    /// </summary>
    public static void StopVibration(this InputContext context, int playerId, VibrationData vibration, Motor motor, int customId = -1, AudioSource source = null)
    {
        if (vibration == null)
        {
            return;
        }
        var entity = CreateVibrationCommand(context, playerId, vibration, motor, customId);
        entity.isStopInputVibration = true;
        if (source != null)
        {
            entity.AddAudioSource(source);
        }
    }

    public static void StopVibrationToAll(this InputContext context, VibrationPresetReferences preset, Motor motor, int customId = -1)
    {
        for (int playerId = 0; playerId < ControllerManager.Instance.playerNum; playerId++)
        {
            context.StopVibration(playerId, preset, motor, customId);
        }
    }

    /// <summary>
    /// Ends the kept vibrations of the motors at once, and every player's vibration after
    /// fadeDuration.
    /// </summary>
    public static void StopAllVibrationToAll(this InputContext context, float fadeDuration, Motor motor)
    {
        var stop = new VibrationData();
        stop.rotationalData.intensity = GameConfig.Instance.inputVibrationConfig.minVibrationIntensity;
        stop.rotationalData.fadeOutDuration = fadeDuration;
        for (int playerId = 0; playerId < ControllerManager.Instance.playerNum; playerId++)
        {
            if (context.hasInputVibrationContainer)
            {
                if (motor.HasFlag(Motor.LeftMotor))
                {
                    context.inputVibrationContainer.value[playerId, Motor.LeftMotor]?.Reset();
                }
                if (motor.HasFlag(Motor.RightMotor))
                {
                    context.inputVibrationContainer.value[playerId, Motor.RightMotor]?.Reset();
                }
            }
            context.StopVibration(playerId, stop, motor);
        }
    }

    public static void ShowCursor(this InputContext context)
    {
        context.ReplaceCursor(true);
    }

    public static void HideCursor(this InputContext context)
    {
        context.ReplaceCursor(false);
    }

    private static VibrationData GetPreset(VibrationPresetReferences preset, int playerId)
    {
        return GameConfig.Instance.inputVibrationConfig.GetPreset(preset, playerId);
    }

    private static InputEntity CreateVibrationCommand(InputContext context, int playerId, VibrationData vibration, Motor motor, int customId)
    {
        var entity = context.CreateEntity();
        entity.AddInputPlayerId(playerId);
        entity.AddInputVibration(vibration);
        entity.AddInputMotor(motor);
        entity.AddInputVibrationId(customId);
        return entity;
    }
}
