/*
 * Holds the UIScreenStack on the one GUI entity allowed to carry it.
 */
using Entitas.CodeGeneration.Attributes;
using Entitas;

[GUI]
[Unique]
public class UIScreenStackComponent : IComponent
{
    public UIScreenStack value;
}
