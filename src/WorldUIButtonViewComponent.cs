/*
 * Links a WorldUIButton to a GUI entity; many entities may hold one.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI]
public class WorldUIButtonViewComponent : IComponent
{
    public WorldUIButton value;
}
