/*
 * Unique Game-context component holding the single active ScreenEffectPlayer reference.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
[Unique]
public class ActiveScreenEffectPlayerComponent : IComponent
{
    public ScreenEffectPlayer value;
}
