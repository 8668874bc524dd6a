/*
 * Holds the ConfirmationPanel on the one GUI entity allowed to carry it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI]
[Unique]
public class ConfirmationPanelComponent : IComponent
{
    public ConfirmationPanel value;
}
