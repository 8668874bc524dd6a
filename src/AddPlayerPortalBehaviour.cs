/*
 * Lets a colliding player ask to add another player: interacting raises a prompt event and shows
 * PromptMessage. When the last tracked collider leaves, the portal raises a stop event and hides
 * the prompt.
 */
using Gardaro;
using UnityEngine;

/// <summary>
/// Portal for adding player into adventure
/// </summary>
public class AddPlayerPortalBehaviour : InteractableBehaviour
{
	public string PromptMessage;
	public override void OnInteract(GameEntity e)
	{
		Contexts.sharedInstance.game.CreateEntity().isPromptAddPlayerEvent = true;
		
		// Set warning prompt message
		var promptMessage = Contexts.sharedInstance.gUI.CreateEntity();
		promptMessage.AddMessagePrompt(PromptMessage);
		promptMessage.isDestroyed = true;
	}

	public override void AddCollidedObj(GameEntity e)
	{
		base.AddCollidedObj(e);

		// Once playerNum reaches 2, the object is dropped again through the base method, so this
		// override's stop event and prompt hiding are not raised for it.
		if (ControllerManager.Instance.playerNum >= 2)
		{
			base.RemoveCollidedObj(e);
		}
	}

	public override void RemoveCollidedObj (GameEntity e)
	{
        base.RemoveCollidedObj (e);

        if (this.currentObjs.Count == 0)
        {
	        GameEntity gameEvent = Contexts.sharedInstance.game.CreateEntity();
	        gameEvent.isStopAddPlayerEvent = true;
	        gameEvent.isDestroyed = true;

			// Hide warning prompt message
			var guiEvent = Contexts.sharedInstance.gUI.CreateEntity();
			guiEvent.isHideMessagePrompt = true;
			guiEvent.isDestroyed = true;
        }
	}

	protected override WorldUIButton.ButtonIcon GetTriggerableInteractableType() { return WorldUIButton.ButtonIcon.PlayerPortal; }
}
