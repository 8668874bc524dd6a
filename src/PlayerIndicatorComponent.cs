/*
 * Empty GUI flag component; any number of entities may carry it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI]
public sealed class PlayerIndicatorComponent : IComponent
{
}
