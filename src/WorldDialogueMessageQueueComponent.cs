/*
 * Queues a speaker's next dialogue message along with its panel and completion callback, indexed
 * so each speakerEntity maps to one entity.
 */
using System;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using ProjectStar;

[GUI]
public class WorldDialogueMessageQueueComponent : IComponent
{
    [PrimaryEntityIndex]
    public GameEntity speakerEntity;
    public WorldDialoguePanel dialoguePanel;
    public DialogueInfo nextMessage;
	public Action completeCallback;
}
