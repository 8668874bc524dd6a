/*
 * Holds the FullScreenImageSplashPanel on the one GUI entity allowed to carry it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI]
[Unique]
public class FullScreenImageSplashPanelComponent : IComponent
{
    public FullScreenImageSplashPanel value;
}
