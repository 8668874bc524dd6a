/*
 * Holds one UIControllerPanel on the single GUI entity allowed this component.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI]
[Unique]
public class UIControllerPanelExitEventComponent : IComponent
{
    public UIControllerPanel panel;
}
