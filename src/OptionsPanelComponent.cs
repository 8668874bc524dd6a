/*
 * Entitas unique GUI component that holds the one options controller panel.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI]
[Unique]
public class OptionsPanelComponent : IComponent {
    public OptionsControllerPanel value;
}
