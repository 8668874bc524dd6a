/*
 * Fieldless Game flag marking presence only, with no data.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class InCombatModeComponent : IComponent
{
}
