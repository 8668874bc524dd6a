/*
 * Unique Game flag component; it holds no data, only presence.
 */
using Entitas.CodeGeneration.Attributes;

[Game, Unique]
public class SwapWeaponBlockedComponent : Entitas.IComponent {}
