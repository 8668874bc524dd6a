/*
 * Holds the QuestTitlePanel on the one GUI entity allowed to carry it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI]
[Unique]
public class QuestTitlePanelComponent : IComponent
{
    public QuestTitlePanel value;
}
