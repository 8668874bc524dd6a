/*
 * Unique Game flag component; only its presence carries meaning.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Unique]
public class SpellCastBlockedComponent : IComponent {}
