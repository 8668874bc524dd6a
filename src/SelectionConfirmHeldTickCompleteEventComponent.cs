/*
 * Holds a target UIButton on the single GUI entity allowed this component.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI]
[Unique]
public class SelectionConfirmHeldTickCompleteEventComponent : IComponent
{
    public UIButton targetBtn;
}
