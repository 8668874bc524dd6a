/*
 * Empty GUI flag component, not unique, so many entities may carry it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI]
public class HideMessagePromptComponent : IComponent
{
}
