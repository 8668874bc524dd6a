/*
 * Unique flag component in the Game context with no fields.
 */
using Entitas.CodeGeneration.Attributes;

[Game, Unique]
public class Spirit : Entitas.IComponent {}
