/*
 * Game component pairing a ScreenEffectPlayer with a completion callback, a pre-start effect, and
 * a list of Action and float pairs that starts empty.
 */
using System;
using System.Collections.Generic;
using Entitas.CodeGeneration.Attributes;

[Game]
public class ScreenEffectPlayerComponent : Entitas.IComponent
{
    public ScreenEffectPlayer player;
    public Action completeCallback;
    public ScreenEffectBase preStartEffect;
    public List<Tuple<Action, float>> paramCompletionCallbacks = new();
}
