/*
 * Carries UI commands both as components and as relay payloads. UICommandComponent raises events
 * on its own entity. UICommandInfo holds the same five fields as a plain object, which is what
 * UICommandRelayEvent's relay sends, and that relay is exposed through a unique component.
 * UICommandOwner is an empty unique flag.
 */
using Entitas.CodeGeneration.Attributes;
using Entitas;
using System;
using Sigtrap.Relays;
using UnityEngine;

[GUI]
[Event(EventTarget.Self)]
public class UICommandComponent : IComponent
{
    public bool negativeInput;
    public int inputTypeID;
    public GameEntity player;
    public bool isMouseInput;
    public bool repeating;
}
[Serializable]
public class UICommandInfo
{
    public UICommandInfo(bool negativeInput, int inputTypeID, GameEntity player, bool isMouseInput, bool repeating)
    {
        this.negativeInput = negativeInput;
        this.inputTypeID = inputTypeID;
        this.player = player;
        this.isMouseInput = isMouseInput;
        this.repeating = repeating;
    }

    public bool negativeInput;
    public int inputTypeID;
    public GameEntity player;
    public bool isMouseInput;
    public bool repeating;
}
[Serializable]
public class UICommandRelayEvent
{
    public Relay<UICommandInfo> relay = new Relay<UICommandInfo>();
}
[GUI]
[Unique]
public class UICommandRelayEventComponent : IComponent
{
    public UICommandRelayEvent value;
}
/// <summary>
/// Generated cleanup removes this from every entity, so it lasts only until that cleanup runs.
/// </summary>
[GUI]
[Event(EventTarget.Self)]
[Cleanup(CleanupMode.RemoveComponent)]
public class UICommandReleasedComponent : IComponent
{
    public int inputTypeID;
    public GameEntity player;
    public bool isMouseInput;
}
[GUI]
[Unique]
public class UICommandOwner : IComponent
{
}
