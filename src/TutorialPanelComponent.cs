/*
 * Holds the TutorialPanel on the one GUI entity allowed to carry it.
 */
using Entitas.CodeGeneration.Attributes;
using Entitas;

[GUI]
[Unique]
public class TutorialPanelComponent : IComponent
{
    public TutorialPanel value;
}
