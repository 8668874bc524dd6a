/*
 * Tooltip keyed by playerID; the index may return several tooltips per player.
 */
using Entitas.CodeGeneration.Attributes;
using Entitas;

[GUI]
public class UITooltipComponent : IComponent
{
    public UITooltip value;
    [EntityIndex]
    public int playerID;
}
