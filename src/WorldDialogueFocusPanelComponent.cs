/*
 * Links a WorldDialogueFocusPanel to a GUI entity; many entities may hold one.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using ProjectStar;

[GUI]
public class WorldDialogueFocusPanelComponent : IComponent
{
    public WorldDialogueFocusPanel value;
}
