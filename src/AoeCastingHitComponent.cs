/*
 * Fieldless flag component registered in both the Combat and Game contexts.
 */
using Entitas;

[Combat]
[Game]
public class AoeCastingHitComponent : IComponent
{
}
