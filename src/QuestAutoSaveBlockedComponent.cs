/*
 * Unique fieldless Game flag; at most one entity carries it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Unique]
public class QuestAutoSaveBlockedComponent : IComponent {}
