/*
 * Game component pairing a ScreenEffectBase with an Action completion callback.
 */
using Entitas;
using System;

[Game]
public class ScreenEffectComponent : IComponent
{
    public ScreenEffectBase effect;
    public Action completeCallback;
}
