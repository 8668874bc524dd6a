/*
 * Keys entities by inventory sub-panel, so each sub-panel maps to one entity.
 */
using Entitas.CodeGeneration.Attributes;
using Entitas;

[GUI]
public class UIIsAnimatingPanelComponent : IComponent
{
    [PrimaryEntityIndex]
    public UIInventorySubPanel value;
}
