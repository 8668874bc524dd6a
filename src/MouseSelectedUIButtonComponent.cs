/*
 * Holds one UIButton on the single GUI entity allowed this component.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI]
[Unique]
public class MouseSelectedUIButtonComponent : IComponent
{
    public UIButton value;
}
