/*
 * Routes interact commands to the interactables whose trigger currently holds the player. Each
 * frame, every entity with an interact command or interact update is paired with every
 * interactable that has a status. A pair is acted on only when the interactable is enabled,
 * accepting, triggered and bound to the same input action as the command. The press mode then
 * picks which callback runs, and the command is marked processed.
 */
using System.Linq;
using UnityEngine;
using Entitas;

public class ProcessInteractCommand : IExecuteSystem
{
        private GameContext context;
        private IGroup<GameEntity> entities;
        private IGroup<GameEntity> interactableEntities;

        public ProcessInteractCommand(Contexts contexts)
        {
                context = contexts.game;
                entities = context
                        .GetGroup(GameMatcher.AnyOf(
                        GameMatcher.InteractCommand,
                        GameMatcher.InteractCommandUpdate
                        ));
                interactableEntities = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Interactable, GameMatcher.InteractableStatus));
        }

        public void Execute()
	{
		foreach (var playerEntity in entities)
		{
			foreach (var interactableEntity in interactableEntities)
			{
				// An entity with only an interact update can pass this test, but the
				// hasInteractCommand check below keeps it from being dispatched.
				if (!interactableEntity.triggerHashSet.hashSet.Contains(playerEntity))
					continue;

				var interactableBehaviour = interactableEntity.transform.value.GetComponent<InteractableBehaviour>();
				var interactable = interactableBehaviour as IInteractable;

				if (interactableEntity.interactable.enabledState && 
					interactableEntity.interactableStatus.state == InteractableAcceptDenyState.Accept &&
					interactableEntity.interactableStatus.triggered &&
					interactableBehaviour.interactTriggered &&
					playerEntity.hasInteractCommand &&
					interactableBehaviour.interactionInputActionID == playerEntity.interactCommand.inputActionID)
				{
					if (playerEntity.interactCommand.pressMode == PressMode.Regular)
					{
						interactable.OnInteractPressed(playerEntity);
					}
					else if (playerEntity.interactCommand.pressMode == PressMode.Long)
					{
						// A long press fires only once the hold's completion reaches 1. At 0.6
						// nothing is called, yet the command is still marked processed below.
						if (playerEntity.hasInteractCommandUpdate && playerEntity.interactCommandUpdate.isValid && playerEntity.interactCommandUpdate.completionParam >= 1f)
							interactable.OnInteractLongPressed(playerEntity);
					}
					else if (playerEntity.interactCommand.pressMode == PressMode.Short)
						interactable.OnInteractShortPressed(playerEntity);

					playerEntity.interactCommand.processed = true;
				}
			}
		}
	}
}
