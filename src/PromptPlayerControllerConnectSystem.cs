/*
 * Handles controller loss and recovery with a pausing reconnect prompt. In world input with no
 * connection prompt active, a disconnect shows a reconnect message for each player left without
 * controllers. It pauses the game fully and binds the panel's button legends to the other player.
 * Once every player has a controller again, the prompt closes and the game unpauses. In a
 * multi-player game, UI input 15 while the prompt shows and a player still lacks a controller
 * instead raises a remove-player event and closes the panel.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Entitas;
using Gardaro;
using Rewired;
using System;
using Gardaro.ProjectStar;

public class PromptPlayerControllerConnectSystem : ReactiveSystem<GUIEntity>, IInitializeSystem
{
	public PromptPlayerControllerConnectSystem(Contexts contexts) : base(contexts.gUI)
	{

	}

	public void Initialize()
	{
		ControllerManager.Instance.OnControllerConnected.AddListener(OnControllerConnected);
		ControllerManager.Instance.OnControllerDisconnected.AddListener(OnControllerDisconnected);
	}

	protected override void Execute(List<GUIEntity> entities)
	{
		foreach (var message in entities)
		{
			Contexts.sharedInstance.game.isRemovePlayerEvent = true;
			CloseMessagePanelHelper();
		}
	}

	protected override bool Filter(GUIEntity entity)
	{
		var messagePanel = Contexts.sharedInstance.gUI.messagePanel.value as MessagePanel;
		// Input is ignored while the panel is animating or not showing.
		if (messagePanel && messagePanel.isAnimating)
			return false;

		var uiPanelDisplayStatus = Contexts.sharedInstance.gUI.messagePanelEntity;
		if (uiPanelDisplayStatus == null || !uiPanelDisplayStatus.hasUIPanelDisplayStatus || !uiPanelDisplayStatus.uIPanelDisplayStatus.isShowing)
			return false;

		var controllerGroup = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId);
		// Stays true only if every player entity has at least one controller; any player without
		// one lets the command through.
		var bothPlayers = true;
		foreach (var player in controllerGroup)
		{
			if (ReInput.players.GetPlayer(player.playerId.value).controllers.Controllers.Count() == 0)
				bothPlayers = false;
		}

		if (bothPlayers)
			return false;

		// Only UI input type 15 acts on the prompt.
		if (entity.uICommand.inputTypeID != 15)
			return false;

		if (Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId).count <= 1)
			return false;
		return true;
	}

	protected override ICollector<GUIEntity> GetTrigger(IContext<GUIEntity> context)
	{
		return context.CreateCollector(GUIMatcher.AllOf(GUIMatcher.UICommand));
	}

	void CloseMessagePanelHelper()
	{
		// Always queues an unpause, matching the full pause set by the reconnect prompt, and
		// completes the panel only when it is showing.
		Contexts.sharedInstance.gameState.CreateUnpauseCommand();

        var messagePanel = Contexts.sharedInstance.gUI.messagePanel.value as MessagePanel;
		if (messagePanel && messagePanel.GetUIPanelDisplayStatus())
		{
			messagePanel.CompletePresentation(true);
			Contexts.sharedInstance.gUI.ReplaceMessagePanelPromptPlayersConnectionState(MessagePanelPromptPlayersConnectionState.NONE);
		}
	}

	private void OnControllerConnected(int controllerID)
	{
		// In a single player game there is nothing to close unless a connection prompt is active.
		if (Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId).count <= 1
			&& (!Contexts.sharedInstance.gUI.hasMessagePanelPromptPlayersConnectionState || Contexts.sharedInstance.gUI.messagePanelPromptPlayersConnectionState.value == MessagePanelPromptPlayersConnectionState.NONE))
			return;

		// Any player still without a controller keeps the prompt open.
		var controllerGroup = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId);
		foreach (var player in controllerGroup)
		{
			if (ReInput.players.GetPlayer(player.playerId.value).controllers.Controllers.Count() == 0)
				return;
		}

		CloseMessagePanelHelper();
	}

	public static void OnControllerDisconnected(int controllerID)
	{
		// Outside world input this returns without prompting; the queue handler stores such
		// disconnects and calls this again later.
		if (Contexts.sharedInstance.input.GetCurrentInputState() != InputState.World)
			return;

		if (Contexts.sharedInstance.gUI.hasMessagePanelPromptPlayersConnectionState && Contexts.sharedInstance.gUI.messagePanelPromptPlayersConnectionState.value != MessagePanelPromptPlayersConnectionState.NONE)
			return;

		var controllerGroup = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId);
		foreach (var player in controllerGroup)
		{
			if (ReInput.players.GetPlayer(player.playerId.value).controllers.Controllers.Count() == 0)
			{
				// The prompt is addressed to the next player id, wrapping at playerNum; with two
				// players, player 1 losing its controller gives 0.
				int remainingPlayerID = (player.playerId.value + 1) % ControllerManager.Instance.playerNum;

				DisplayControllerDisconnectedPrompt(remainingPlayerID);
			}
		}
	}

	static void DisplayControllerDisconnectedPrompt(int remainingPlayerID)
	{
		ScriptLocalizedTerms message = ScriptLocalizedTerms.PROMPT_RECONNECT_CONTROLLER;

		var messageUIInfo = new MessageUIInfo
		{
			displaySprite = null,
			contentMessage = new Line
			{
				content = ProjectStar.Localization.LocalizationTools.TranslateOrDefault(message, ""),
			},
			showChoicePrompts = true,
			showOnlyCancelPrompt = true,
		};

		// The state is set before showing, so a second disconnect during this prompt returns early
		// at the state check.
		Contexts.sharedInstance.gUI.ReplaceMessagePanelPromptPlayersConnectionState(MessagePanelPromptPlayersConnectionState.PROMPT_RECONNECT_CONTROLLER);

		if (Contexts.sharedInstance.gUI.messagePanel.value is MessagePanel messagePanel)
		{
			Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Full);

			messagePanel.Show(messageUIInfo);

			foreach (var buttonLegend in messagePanel.buttonLegends)
			{
				buttonLegend.RefreshButtonPrompt(remainingPlayerID, null);
				buttonLegend.haltRefresh = true;
			}
		}
	}
}
