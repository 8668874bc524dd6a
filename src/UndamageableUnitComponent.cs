/*
 * Game-context flag component; it holds no data, only presence.
 */
using Entitas;

[Game]
public class UndamageableUnitComponent : IComponent { }
