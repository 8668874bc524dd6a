/*
 * Holds the QuestItemAwardPanel on the one GUI entity allowed to carry it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI]
[Unique]
public class QuestItemAwardPanelComponent : IComponent
{
    public QuestItemAwardPanel value;
}
