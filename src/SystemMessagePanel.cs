/*
 * A message panel that fully pauses the game while shown and closes on Rewired input actions. Show
 * creates a full pause command and adds a ButtonJustPressed delegate for every player. HideOutro
 * creates an unpause command and removes those delegates, so each Show needs a matching HideOutro.
 * Presses are ignored until allowInput is set. The cancel action completes the panel, and the
 * confirm action dispatches the yes event first. OnUICommand is empty, so the regular UI command
 * path does nothing here.
 */
using Rewired;
using UnityEngine.Localization;
using Gardaro.ProjectStar;

public class SystemMessagePanel : MessagePanel
{
    private const int CancelActionId = 74;
    private const int ConfirmActionId = 78;

    protected override void Link(GUIEntity entity)
    {
        MessagePanelBaseLink(entity);

        // initialize linking for system panels not part of classics anymore
        entity.ReplaceSystemMessagePanel(this);

        // The canvas scale is cached once, at link time.
        entity.AddScaleCache(entity.canvas.value.transform.localScale);
        entity.ReplaceCameraPresetScaleDisplayRoot(translationRoot.transform);
    }

    public override void Show(MessageUIInfo displayData, System.Action completionCallback = null)
    {
        base.Show(displayData, completionCallback);

        if (pageArrow != null)
        {
            // The page arrow stays hidden through the intro and is shown only once input is
            // allowed, in OnAllowInputCompleted.
            pageArrow.Hide(false);
        }

        Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Full);

        SubscribeToInput();
    }

    protected override void HideOutro(System.Action onOutroComplete = null)
    {
        base.HideOutro(onOutroComplete);

        if (pageArrow != null)
        {
            pageArrow.Hide(false);
        }

        Contexts.sharedInstance.gameState.CreateUnpauseCommand();

        UnsubscribeToInput();
    }

    protected override void OnAllowInputCompleted()
    {
        base.OnAllowInputCompleted();

        if (pageArrow != null)
        {
            pageArrow.Show();
        }
    }

    private void SubscribeToInput()
    {
        // Subscribes each player counted at this moment. Unsubscribing walks the same count.
        for (int i = 0; i < ReInput.players.playerCount; i++)
        {
            Player player = ReInput.players.GetPlayer(i);

            // For some reason the UI subscription performs all transitions on update instead of Input.
            player.AddInputEventDelegate(OnInputButtonJustPressed, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed);
        }
    }

    private void UnsubscribeToInput()
    {
        for (int i = 0; i < ReInput.players.playerCount; i++)
        {
            Player player = ReInput.players.GetPlayer(i);

            player.RemoveInputEventDelegate(OnInputButtonJustPressed, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed);
        }
    }

    private void OnInputButtonJustPressed(InputActionEventData data)
    {
        if (!allowInput)
        {
            return;
        }

        // Only mouse presses are dropped, and only while choice prompts are shown. Keyboard and
        // controller presses still confirm or cancel.
        bool answer = cachedDisplayData.showChoicePrompts;
        bool source = data.IsCurrentInputSource(ControllerType.Mouse);
        bool condition = answer && source;

        // an edge case where player tries to cancel despite answering with yes or no on the mouse cause double
        // dispatch of event selection.
        if (condition)
        {
            return;
        }

        // Any action id other than these two is ignored.
        if (data.actionId == CancelActionId)
        {
            CompletePresentation();
        }
        else
            if (data.actionId == ConfirmActionId)
        {
            onChoiceYesEvent?.Dispatch(); // simulate yes subscriber trigger
            CompletePresentation();
        }
    }

    public override void OnUICommand(GUIEntity entity, bool negativeInput, int inputTypeID,GameEntity player, bool isMouseInput
        , bool repeating)
    {
    }

    protected override bool CanAdvanceBySystemInput()
    {
        return true;
    }
}
