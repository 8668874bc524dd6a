/*
 * Holds the EndGameSplashPanel on the one GUI entity allowed to carry it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI]
[Unique]
public class EndGameSplashPanelComponent : IComponent
{
    public EndGameSplashPanel value;
}
