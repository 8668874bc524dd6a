/*
 * Holds the QuestCompletePanel on the one GUI entity allowed to carry it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI]
[Unique]
public class QuestCompletePanelComponent : IComponent
{
    public QuestCompletePanel value;
}
