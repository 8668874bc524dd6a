/*
 * Fieldless flag registered in both the Game and Combat contexts.
 */
using Entitas;

[Game, Combat]
public class PlayerOwnedProxyComponent : IComponent { }
