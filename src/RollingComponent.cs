/*
 * Flag component in the Game context; only its presence matters.
 */
using Entitas;

[Game]
public class RollingComponent : IComponent {}
