/*
 * Data-free flag component registered in the combat context.
 */
using Entitas;

[Combat]
public class CriticalHitComponent : IComponent
{
}
