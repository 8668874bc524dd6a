/*
 * Entitas unique GUI component that holds the one save/load panel.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI]
[Unique]
public class SaveLoadPanelComponent : IComponent {
    public SaveLoadPanel value;
}
