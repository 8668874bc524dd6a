/*
 * Holds the InstanceTitlePanel on the one GUI entity allowed to carry it.
 */
using Entitas.CodeGeneration.Attributes;
using Entitas;
using Entitas.Unity;
using ProjectStar;

[GUI]
[Unique]
public class InstanceTitlePanelComponent : IComponent
{
    public InstanceTitlePanel value;
}
