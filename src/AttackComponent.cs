/*
 * Entitas flag component marking a combat entity as an attack event.
 */
using Entitas;

[Combat]
public class AttackComponent : IComponent
{
}
