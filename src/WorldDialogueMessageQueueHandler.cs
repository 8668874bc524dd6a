/*
 * Reacts to WorldDialogueMessageQueue components added in the GUI context. For each entity, it
 * finishes the current dialogue panel's presentation and, once that completes, spawns a panel for
 * the queued next message, but only if the game is still in the World input state. Each queue
 * entity is destroyed in the same pass that handles it.
 */
using System.Collections.Generic;
using Entitas;
using System;
using PrimeTween;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using TMPro;
using UnityEngine.Serialization;
using DG.Tweening;
using ProjectStar;


public class WorldDialogueMessageQueueHandler : ReactiveSystem<GUIEntity>
{
	public WorldDialogueMessageQueueHandler(Contexts contexts) : base(contexts.gUI)
	{
	}


	protected override void Execute(List<GUIEntity> entities)
	{
		foreach (var entity in entities)
		{
			var messageInfo = entity.worldDialogueMessageQueue;
			if (messageInfo.dialoguePanel != null)
			{
                // Copied to locals so the callback keeps these values after the entity is marked
                // destroyed below.
                var dialoguePanel = messageInfo.dialoguePanel;
                var nextMessage = messageInfo.nextMessage;
                var completeCallback = messageInfo.completeCallback;
                dialoguePanel.CompletePresentation(true, () => OnWorldDialoguePanelPresentationCompleted(dialoguePanel, nextMessage, completeCallback) );
				
			}
			entity.isDestroyed = true;
        }
    }


	protected override bool Filter(GUIEntity entity)
	{
		// Every collected entity is processed without checking again that it still has the queue
		// component.
		return true;
	}

	protected override ICollector<GUIEntity> GetTrigger(IContext<GUIEntity> context)
	{
		return context.CreateCollector(GUIMatcher.WorldDialogueMessageQueue);
	}

	void OnWorldDialoguePanelPresentationCompleted(WorldDialoguePanel dialoguePanel, DialogueInfo nextMessage, Action completeCallback)
    {
		// If another input state is active when the presentation finishes, the next message is
		// dropped rather than spawned.
		if (Contexts.sharedInstance.input.GetCurrentInputState() != InputState.World)
			return;
		
        if (dialoguePanel != null)
        {
			if (nextMessage != null)
			{
                Contexts.sharedInstance.gUI.SpawnWorldDialoguePanelHelper(nextMessage, completeCallback);
            }
        }
	}
}
