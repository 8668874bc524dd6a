/*
 * Holds the InfinityTowerProgressPanel on the one GUI entity allowed to carry it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using ProjectStar;

[GUI]
[Unique]
public class InfinityTowerProgressPanelComponent : IComponent
{
    public InfinityTowerProgressPanel value;
}
