using Entitas.CodeGeneration.Attributes;
using Entitas;

/// <summary>
/// Unique: one modifier panel.
/// </summary>
[GUI]
[Unique]
public class UIMewGameModifierPanelComponent : IComponent
{
    public UIMewGameModifierPanel value;
}
