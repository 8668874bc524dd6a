/*
 * Fieldless flag component registered in both the Combat and Game contexts.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Combat]
[Game]
public class EnemyOwnedProxyComponent : IComponent { }
