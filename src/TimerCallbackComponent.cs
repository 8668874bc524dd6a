/*
 * A component in the Game and World contexts holds a list, created empty, of TimerCallbackInfo
 * entries. Each entry pairs an Action with a pause flag and a float time value.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, World]
public class TimerCallbackComponent : IComponent
{
    public List<TimerCallbackInfo> infoTable = new List<TimerCallbackInfo>();
}

public class TimerCallbackInfo
{
    public Action targetCallback;
    public bool isPaused;
    public float timeToInvoke;

    /// <summary>
    /// A parameterless construction leaves the callback null, isPaused false and timeToInvoke zero.
    /// </summary>
    public TimerCallbackInfo() { }
    public TimerCallbackInfo(Action callback, bool isPausedValue, float timeToInvokeDuration)
    {
        targetCallback = callback;
        isPaused = isPausedValue;
        timeToInvoke = timeToInvokeDuration;
    }
}
