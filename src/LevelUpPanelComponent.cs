/*
 * Holds the LevelUpPanel on the one GUI entity allowed to carry it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI]
[Unique]
public class LevelUpPanelComponent : IComponent
{
    public LevelUpPanel value;
}
