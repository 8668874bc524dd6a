/*
 * Flag component in the Game context; it carries no data.
 */
using Entitas;

[Game]
public class TrapComponent : IComponent {}
