/*
 * Holds the FullScreenTextSplashPanel on the one GUI entity allowed to carry it.
 */
using Entitas.CodeGeneration.Attributes;
using Entitas;

[GUI]
[Unique]
public class FullScreenTextSplashPanelComponent : IComponent
{
    public FullScreenTextSplashPanel value;
}
