/*
 * Attaches a UITabBtn to a GUI entity; many entities may hold one.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI]
public class UITabBtnComponent : IComponent
{
    public UITabBtn value;
}
