/*
 * Asks for confirmation before a player is removed. Each prompt event shows a yes/no message: the
 * add-player confirmation when player 0 started it, otherwise the remove-player one. The button
 * legends are bound to the initiating player, and the event is destroyed the same frame. A yes
 * press on a panel that is not animating unsubscribes the handler, raises the remove-player event
 * and force-completes the panel.
 */
using UnityEngine;
using Entitas;
using ProjectStar.Localization;

public class PromptRemovePlayerSystem : IExecuteSystem
{
	private IGroup<GameEntity> entities;

	public PromptRemovePlayerSystem(Contexts contexts)
	{
		entities = contexts.game.GetGroup(GameMatcher.AnyOf(
			GameMatcher.PromptRemovePlayerEvent));
	}

	public void Execute()
	{
		foreach (var entity in entities)
		{
			var message = entity.promptRemovePlayerEvent.initiatorPlayerID == 0 ? ScriptLocalizedTerms.PROMPT_ADDPLAYER_CONFIRM : ScriptLocalizedTerms.PROMPT_REMOVEPLAYER_CONFIRM;
			DisplayPrompt(LocalizationTools.TranslateOrDefault(message, ""), entity.promptRemovePlayerEvent.initiatorPlayerID);

			entity.isDestroyed = true;
		}
	}

	void DisplayPrompt(string message, int initiatorPlayerID)
	{
		var messageUIInfo = new MessageUIInfo
		{
			displaySprite = null,
			contentMessage = new Line
			{
				content = message,
			},
			showChoicePrompts = true,
			showOnlyCancelPrompt = false,
			initiatorPlayerID = initiatorPlayerID
		};

		if (Contexts.sharedInstance.gUI.messagePanel.value is MessagePanel messagePanel)
		{
			messagePanel.Show(messageUIInfo);

			foreach (var buttonLegend in messagePanel.buttonLegends)
			{
				buttonLegend.RefreshButtonPrompt(initiatorPlayerID, null);
				buttonLegend.haltRefresh = true;
			}

			// A persistent listener plus an explicit removal in the handler keeps one yes press from
			// raising two remove events.
			messagePanel.onChoiceYesEvent.AddListener(OnMessagePanelChoiceYesEventHandler);
		}
	}

	void OnMessagePanelChoiceYesEventHandler()
	{
		var messagePanel = Contexts.sharedInstance.gUI.messagePanel.value as MessagePanel;

		// A yes press during animation is ignored and the listener stays subscribed, so a later
		// press still counts.
		if (messagePanel && !messagePanel.isAnimating)
		{
			messagePanel.onChoiceYesEvent.RemoveListener(OnMessagePanelChoiceYesEventHandler);

			Contexts.sharedInstance.game.isRemovePlayerEvent = true;

			messagePanel.ForceCompletePresentation(true);
		}
	}
}
