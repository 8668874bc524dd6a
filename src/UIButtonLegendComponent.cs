/*
 * Attaches a UIButtonLegend to a GUI entity; many entities may hold one.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI]
public class UIButtonLegendComponent : IComponent
{
    public UIButtonLegend value;
}
