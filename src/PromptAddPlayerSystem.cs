/*
 * Shows the message-panel prompt for adding a second player and later shuts it down. A live prompt
 * event, once the panel is free, subscribes once to controller-count changes and shows the message
 * for the current count. With at least two controllers, the two-player prompt starts player-2
 * assignment after its pre-show; with fewer, a connect-controllers prompt cancels any assignment.
 * A successful assignment raises an add-player event and turns on co-op mode. A stop event,
 * closing the panel or finishing assignment shuts the checks down: a showing panel is completed,
 * its prompt state reset, and all prompt and stop events destroyed.
 */
using UnityEngine;
using Entitas;
using Sigtrap.Relays;
using Gardaro;
using ProjectStar.Localization;

public class PromptAddPlayerSystem : IExecuteSystem
{
	// System is responsible for handling the:
	// - First player's input to prompt player 2 connection
	// - Ability to halt this check

	private readonly GameContext context;
	private readonly GUIContext guiContext;
	private IGroup<GameEntity> entities;
	/// <summary>
	/// Number of controllers at which the two-player prompt replaces the connect-controllers
	/// prompt.
	/// </summary>
	private const uint targetControllerCount = 2;

	public PromptAddPlayerSystem(Contexts contexts)
	{
		context = contexts.game;
		guiContext = contexts.gUI;
		entities = context.GetGroup(GameMatcher.AnyOf(
			GameMatcher.PromptAddPlayerEvent,
			GameMatcher.StopAddPlayerEvent));
	}

	public void Execute()
	{
		foreach (var e in entities)
		{
			if (e.isPromptAddPlayerEvent)
			{
                if(!e.isDestroyed)
                {
                    // The prompt event is not destroyed here, so it waits each frame while the
                    // panel is already showing.
                    if (guiContext.messagePanelEntity.uIPanelDisplayStatus.isShowing)
                        continue;

                    // AddOnce registers the handler for a single controller-count change, so the
                    // message is refreshed once when the count changes.
                    ControllerManager.Instance.OnControllerCountChanged.AddOnce(DisplayMessageAccordingToControllerCount);
                    DisplayMessageAccordingToControllerCount(ControllerManager.Instance.GetControllerCount());
                }
			}
			if (e.isStopAddPlayerEvent)
			{
				e.isDestroyed = true;
				ShutdownAddPlayerChecks();
			}
		}
	}

	void ShutdownAddPlayerChecks()
	{
		var assetContainer = guiContext.messagePanelEntity;
		var messagePanel = guiContext.messagePanel.value as MessagePanel;

		// Only a panel that is showing is completed and its prompt state reset; the events are
		// destroyed in every case.
		if (messagePanel && assetContainer.hasUIPanelDisplayStatus && assetContainer.uIPanelDisplayStatus.isShowing)
        {
            messagePanel.CompletePresentation(true);
            messagePanel.advanceByInput = true;

            Contexts.sharedInstance.gUI.ReplaceMessagePanelPromptPlayersConnectionState(MessagePanelPromptPlayersConnectionState.NONE);
        }

        foreach (var e in entities)
			e.isDestroyed = true;
	}

	bool CheckForSecondPlayerAssignment()
	{
		return ControllerManager.Instance.GetControllerCount() >= targetControllerCount;
	}

	void DisplayMessageAccordingToControllerCount(int controllerCount)
	{
		// Returns when the group holds no prompt or stop event, so a count-change callback then
		// shows nothing.
		if (entities.count <= 0)
			return;

		bool showOnlyCancellingPrompt = false;
        bool overrideCancelString = false;

        Sprite displaySprite = null;
		ScriptLocalizedTerms messageToDisplay;

		if (CheckForSecondPlayerAssignment())
		{
			// The two-player prompt is already active, so it is not shown again.
			if (Contexts.sharedInstance.gUI.hasMessagePanelPromptPlayersConnectionState && Contexts.sharedInstance.gUI.messagePanelPromptPlayersConnectionState.value == MessagePanelPromptPlayersConnectionState.PROMPT_2PLAYERS)
				return;

			messageToDisplay = ScriptLocalizedTerms.PROMPT_2PLAYERS;

			// Player-2 assignment starts only once the panel has finished its pre-show.
			Contexts.sharedInstance.gUI.messagePanel.value.OnPreShowCompletedEvt.AddOnce(PollForAnotherPlayer);
			showOnlyCancellingPrompt = true;
            overrideCancelString = true;
			displaySprite = AddressableSingletonScriptableObject<GameConfig>.Instance.UIInfoConfig.promptAddPlayerP2Sprite;
			Contexts.sharedInstance.gUI.ReplaceMessagePanelPromptPlayersConnectionState(MessagePanelPromptPlayersConnectionState.PROMPT_2PLAYERS);
		}
		//HACK: because we're treating this message differently by skipping non-connected controllers
		//during mini button legend processing in the UI Panel, the only state in which we don't
		//want to show this message is when we show the message for a second player behind a button press...
		else
		{
			messageToDisplay = ScriptLocalizedTerms.PROMPT_CONNECTCONTROLLERS;

			// With too few controllers, any running assignment is cancelled and the pending
			// pre-show poll is removed so it cannot start one for this message.
			ControllerManager.Instance.CancelAssignment();
			Contexts.sharedInstance.gUI.messagePanel.value.OnPreShowCompletedEvt.RemoveOnce(PollForAnotherPlayer);
			showOnlyCancellingPrompt = false;
			Contexts.sharedInstance.gUI.ReplaceMessagePanelPromptPlayersConnectionState(MessagePanelPromptPlayersConnectionState.PROMPT_CONNECTCONTROLLERS);
		}

		// For the two-player message both flags passed are true; for the connect-controllers
		// message both are false.
		DisplayPrompt(LocalizationTools.TranslateOrDefault(messageToDisplay, ""), showOnlyCancellingPrompt, overrideCancelString, displaySprite);
	}

	void DisplayPrompt(string message, bool showChoicePrompts, bool showOnlyCancelPrompt, Sprite displaySprite = null)
	{
		var messageUIInfo = new MessageUIInfo
		{
			contentMessage = new Line
			{
				content = message,
			},
			showChoicePrompts = showChoicePrompts,
			showOnlyCancelPrompt = showOnlyCancelPrompt,

			displaySprite = displaySprite,
		};

		if (Contexts.sharedInstance.gUI.messagePanel.value is MessagePanel messagePanel)
		{
            // A panel that is already showing is force-completed. Its callback raises a fresh
            // prompt event and resets the state, so the message appears on a later frame rather
            // than now.
            if (guiContext.messagePanelEntity.uIPanelDisplayStatus.isShowing)
            {
                messagePanel.ForceCompletePresentation(
                    true,
                    () =>
                    {
                        context.CreateEntity().isPromptAddPlayerEvent = true;
                        Contexts.sharedInstance.gUI.ReplaceMessagePanelPromptPlayersConnectionState(MessagePanelPromptPlayersConnectionState.NONE);
                    }
                );
                return;
            }

            // Closing the panel shuts down the add-player checks.
            messagePanel.Show(messageUIInfo, () => { ShutdownAddPlayerChecks(); });
		}
	}

	void PollForAnotherPlayer()
	{
		// Whether assignment succeeds or fails, the checks are shut down afterwards.
		ControllerManager.Instance.StartPlayer2Assignment(
			(bool success) =>
			{
				if (success)
				{
					context.isAddPlayerEvent = true;
					Contexts.sharedInstance.gameState.isCoOpMode = true;
				}
				ShutdownAddPlayerChecks();
				
			});
	}
}
