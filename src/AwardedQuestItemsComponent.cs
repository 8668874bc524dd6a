/*
 * Unique Game component holding the single shared QuestItemContainer for awarded items.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Unique]
public class AwardedQuestItemsComponent : IComponent
{
	public QuestItemContainer value;
}
