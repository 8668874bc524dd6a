/*
 * Holds the GameOverPanel on the one GUI entity allowed to carry it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI]
[Unique]
public class GameOverPanelComponent : IComponent
{
    public GameOverPanel value;
}
