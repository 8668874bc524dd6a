/*
 * Keeps the system cursor in line with the input context's Cursor component. The constructor
 * confines the cursor and Initialize sets the starting value. Each time the component is replaced,
 * Execute shows or hides the cursor, sets its lock mode and dispatches the static relay. In Arcade
 * mode the cursor is forced on and the system is deactivated.
 */
using System.Collections.Generic;
using UnityEngine;
using Entitas;
using Sigtrap.Relays;

public sealed class UpdateCursorStateSystem : ReactiveSystem<InputEntity>, IInitializeSystem, ITearDownSystem
{	
    InputContext inputContext;

    public UpdateCursorStateSystem(Contexts contexts) : base(contexts.input)
    {
        inputContext = contexts.input;
        ResetCursorState();
    }

    public void Initialize()
    {
        if (inputContext.inputSystemType.value == InputSystemType.Arcade)
        {
            inputContext.ReplaceCursor(true);
            // Deactivating right after the replace stops the collector, so this change and later
            // ones do not reach Execute.
            this.Deactivate();
            return;
        }

        // In developer mode the existing cursor value is kept.
        if (GameConfig.Instance.development.enableDeveloperMode) // avoid re-replacing cursor on load 
        {
            return;
        }

        inputContext.ReplaceCursor(false);
    }

    public void TearDown()
    {
    }

    protected override ICollector<InputEntity> GetTrigger(IContext<InputEntity> context)
    {
        return context.CreateCollector<InputEntity>(InputMatcher.Cursor);
    }

    protected override bool Filter(InputEntity entity)
    {
        return true;
    }

    protected override void Execute(List<InputEntity> entities)
    {
        if (inputContext.inputSystemType.value == InputSystemType.Arcade)
        {
            ShowCursor();
            return;
        }

        // When several changes were collected, the last one handled decides the final visibility.
        foreach (var e in entities)
        {
            if (e.cursor.enabled)
            {
                ShowCursor();
            }
            else
            {
                HideCursor();
            }
        }
    }

    #region Global Statics
    public static Relay onMouseCursorVisibiltyToggled = new Relay();
    #endregion

    void HideCursor()
    {
        Cursor.visible = false;

        // Listeners are notified before the lock mode changes. Outside World state and cutscenes
        // the lock mode is left as it was.
        onMouseCursorVisibiltyToggled?.Dispatch();

        if (Contexts.sharedInstance.input.GetCurrentInputState() == InputState.World || Contexts.sharedInstance.game.isInCutscene)
        {
            Cursor.lockState = CursorLockMode.Confined;
        }
    }

    void ShowCursor()
    {
        // Without mouse input nothing changes and no notification is sent.
        if (GameplayHelper.HasMouseInput())
        {
            Cursor.visible = true;

            //Prevent crashing when cycling between fullscreen and windowed in builds
            if (Screen.fullScreen)
            {
                // Fullscreen confines the cursor, and windowed mode frees it.
                Cursor.lockState = CursorLockMode.Confined;
            }
            else
            {
                Cursor.lockState = CursorLockMode.None;
            }            

            onMouseCursorVisibiltyToggled?.Dispatch();
        }
    }

    public static void ResetCursorState()
    {
        Cursor.lockState = CursorLockMode.Confined;
    }
}
