/*
 * Links a WorldUITextSplashPanel to a GUI entity; many entities may hold one.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI]
public class WorldTextSplashPanelComponent : IComponent
{
    public WorldUITextSplashPanel value;
}
