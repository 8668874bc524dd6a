/*
 * Stores an input state per panel, indexed so each panel maps to one entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI]
public class UIPanelShowInputStateComponent : IComponent
{
    public InputState state;
    [PrimaryEntityIndex]
    public UIPanelBase panel;
}
