/*
 * Turns the input entities queued by the Rewired emitter into game and UI commands once per frame.
 * Execute first retunes Rewired's default input behavior for the current input state and lets the
 * priority table filter the group when several actions arrived together. It then routes each
 * remaining entity by event type: in UI state to the UI relay and command owner entity, and in
 * every state to gameplay handlers that replace command components on the player entity. Every
 * entity it processes is flagged destroyed, so each event is handled once. Shared state lives on
 * Contexts.sharedInstance and GameConfig.Instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Entitas;
using Rewired;
using ProjectStar.Data;
using UnityEngine;
using ProjectStar;

public class ProcessInputActions : IExecuteSystem, IInitializeSystem
{
    GameContext gameContext;
    IGroup<InputEntity> inputActions;

    // Scuffed way to ignore all long press outputs for a brief duration when mouse input is active
    const float ignoreLongPressBufferDuration = 0.000f;
    /// <summary>
    /// This is the default long-press time, read in the constructor before any UI retuning. The
    /// World branch of RefreshInputBehaviourDurations restores it after the UI branch has
    /// overwritten the same behavior.
    /// </summary>
    float longPressDurationCache;

    /// <summary>
    /// Raw action ids, compared with inputAction.actionId alongside the RewiredConsts values.
    /// </summary>
    const int MapPanelActionId = 68;
    const int MapScreenActionId = 70;

    public ProcessInputActions(Contexts contexts)
    {
        gameContext = contexts.game;

        //Default input behavior long press threshold
        InputBehavior inputBehaviourCache = ReInput.mapping.GetInputBehaviors(0)[0];
        longPressDurationCache = inputBehaviourCache.buttonLongPressTime;

        //Setup and cache public matchers to be reused here
        inputActions = contexts.input.GetGroup(InputMatcher.AllOf(InputMatcher.InputPlayerId, InputMatcher.InputAction));
    }

    /// <summary>
    /// Installs a new relay event component on the GUI context. ProcessUIButtonsCommands dispatches
    /// through its relay with a null check, so a missing relay just skips the dispatch.
    /// </summary>
    public void Initialize()
    {
        var gUIContext = Contexts.sharedInstance.gUI;
        gUIContext.ReplaceUICommandRelayEvent(new UICommandRelayEvent());
    }

    /// <summary>
    /// Mutates the first behavior of player 0 in place, so the timings hold for every action using
    /// it until the next call. In UI state the long press fires after the scroll delay, its expiry
    /// is set to 0 and it repeats at the scroll speed. Elsewhere the cached default plus the buffer
    /// is restored, and both press expiries are set equal to it.
    /// </summary>
    void RefreshInputBehaviourDurations()
    {
        InputBehavior inputBehaviourCache = ReInput.mapping.GetInputBehaviors(0)[0];

        if (Contexts.sharedInstance.input.GetCurrentInputState() == InputState.UI)
        {
            //Faster than ShortPress in UI
            inputBehaviourCache.buttonLongPressTime = GameConfig.Instance.UIConfigRef.PressHoldScrollDelay;
            inputBehaviourCache.buttonLongPressExpiresIn = 0;

            inputBehaviourCache.buttonRepeatRate = GameConfig.Instance.UIConfigRef.PressHoldScrollSpeed;
        }
        else
        {
            //Made to match default player mapping
            //If compound actions are to be used, need make sure the compound action has the same/non-conflicting timings as normal atoms
            inputBehaviourCache.buttonLongPressTime = longPressDurationCache + ignoreLongPressBufferDuration;
            inputBehaviourCache.buttonLongPressExpiresIn = inputBehaviourCache.buttonLongPressTime;
            inputBehaviourCache.buttonShortPressExpiresIn = inputBehaviourCache.buttonLongPressTime;
        }
    }

    public void Execute()
    {
        // Run some ifs to update the InputBehaviours according to enum context
        if (inputActions.count > 0)
        {
            // Timings are refreshed only on frames that carry at least one input.
            RefreshInputBehaviourDurations();
        }

        // Priroiotized filtering - the top-most action with all preconditions met get passed further
        if (inputActions.count > 1)
        {
            // A single action has nothing to be ranked against, so filtering is skipped.
            InputActionPriorityTable.Instance.Filter(inputActions);
        }

        foreach (var e in inputActions)
        {
            // Entities already flagged destroyed get no further handling.
            if (!e.isDestroyed)
            {
                InputState inputState = Contexts.sharedInstance.input.GetCurrentInputState();

                // Check if World mode is being processed but wasn't previously, fix for menu error
                if (inputState == InputState.World && Contexts.sharedInstance.input.inputStackLastUpdatedTimer.framesSinceLastUpdate < 2)
                {
                    // In World state, input arriving within 2 frames of the input stack changing
                    // is dropped. A framesSinceLastUpdate of 0 or 1 discards the entity, while 2
                    // or more lets it through.
                    e.isDestroyed = true; // Skip Event
                    continue;
                }

                // player is null when no game entity has this id. Handlers below check for that
                // before using its components.
                GameEntity player = gameContext.GetEntityWithPlayerId(e.inputPlayerId.value);

                bool isMouseInput = e.inputActionData.value.IsCurrentInputSource(ControllerType.Mouse);

                // The UI branch does not end processing. A ButtonJustPressed in UI state reaches
                // ProcessUIButtonsCommands and then ProcessAllJustPressedCommands below as well.
                if (inputState == InputState.UI)
                {
                    if (e.inputActionData.value.eventType == InputActionEventType.ButtonJustPressed)
                    {
                        ProcessUIButtonsCommands(false, e, player, isMouseInput, repeating: false);
                    }
                    else if (e.inputActionData.value.eventType == InputActionEventType.NegativeButtonJustPressed)
                    {
                        ProcessUIButtonsCommands(true, e, player, isMouseInput, repeating: false);
                    }
                    else if (e.inputActionData.value.eventType == InputActionEventType.ButtonRepeating)
                    {
                        // Repeats are forwarded only once the button has been held past the UI
                        // scroll delay.
                        if (e.inputActionData.value.GetButtonTimedPress(GameConfig.Instance.UIConfigRef.PressHoldScrollDelay))
                        {
                            ProcessUIButtonsCommands(false, e, player, isMouseInput, repeating: true);
                        }
                    }
                    else if (e.inputActionData.value.eventType == InputActionEventType.NegativeButtonRepeating)
                    {
                        if (e.inputActionData.value.GetNegativeButtonTimedPress(GameConfig.Instance.UIConfigRef.PressHoldScrollDelay))
                        {
                            ProcessUIButtonsCommands(true, e, player, isMouseInput, repeating: true);
                        }
                    }                
                    else if (e.inputActionData.value.eventType == InputActionEventType.ButtonJustPressedForTime)
                    {
                        // The emitter sends this timed event only for Confirm, and it is treated
                        // as a repeating positive command.
                        ProcessUIButtonsCommands(false, e, player, isMouseInput, repeating: true);
                    }
                }

                // Each of these ifs tests one event type, so at most one of them matches an
                // entity.
                if (e.inputActionData.value.eventType == InputActionEventType.ButtonJustPressed) // This is new Just Pressed Events
                {
                    ProcessAllJustPressedCommands(e, player);
                }

                if (e.inputActionData.value.eventType == InputActionEventType.ButtonShortPressJustReleased)
                {
                    ProcessAllShortPressJustReleased(e, player);
                }

                if (e.inputActionData.value.eventType == InputActionEventType.ButtonJustLongPressed)
                {
                    ProcessAllJustLongPressedCommands(e, player);
                }

                if (e.inputActionData.value.eventType == InputActionEventType.ButtonPressed)
                {
                    ProcessAllPresssedCommands(e, player);
                }

                if (e.inputActionData.value.eventType == InputActionEventType.ButtonJustReleased)
                {
                    ProcessAllButtonJustReleasedCommands(e, player, e.inputActionData.value.IsCurrentInputSource(ControllerType.Mouse));
                }

                // The entity ends here after one pass, whichever handlers ran.
                e.isDestroyed = true;
            }
        }
    }

    /// <summary>
    /// Queues one UI command unless UI input is blocked. For the navigation toggle, only repeating
    /// events held past the scroll delay continue, and its other event types return here. Its
    /// release is handled in ProcessAllButtonJustReleasedCommands.
    /// </summary>
    void ProcessUIButtonsCommands(bool negativeInput, InputEntity e, GameEntity player, bool isMouseInput, bool repeating)
    {
        if (Contexts.sharedInstance.gUI.isUIInputBlocked) return;

        if (e.inputActionData.value.actionId == RewiredConsts.Action.UI_Navigation_Mode_Toggle)
        {
            if (e.inputActionData.value.eventType == InputActionEventType.ButtonRepeating)
            {
                if (!e.inputActionData.value.GetButtonTimedPress(GameConfig.Instance.UIConfigRef.PressHoldScrollDelay))
                {
                    return;
                }
            }
            else
            {
                return;
            }
        }

        // Queue the UI Action command
        if (player != null)
        {
            // Two cases keep the command off the UI stack: pan actions while the map is in Touch
            // mode, and the map panel action while the map panel is not in focus.
            bool addInputCommandToUIStack = true;

            // Special check for Map Navigation - may need to rework to allow for more generic handling in future use cases
            if (Contexts.sharedInstance.gUI.hasMapInteractionMode)
            {
                if (Contexts.sharedInstance.gUI.mapInteractionMode.value == MapInteractionMode.Touch)
                {
                    if (e.inputActionData.value.actionId == RewiredConsts.Action.UI_Navigation_Mode_HorzPanCamera ||
                        e.inputActionData.value.actionId == RewiredConsts.Action.UI_Navigation_Mode_VertPanCamera)
                    {
                        addInputCommandToUIStack = false;
                    }
                }
            }

            if (e.inputAction.actionId == MapPanelActionId)
            {
                if (!Contexts.sharedInstance.gUI.mapPanel.value.inFocus)
                {
                    // If not in map panel, clear potential big UI stack
                    addInputCommandToUIStack = false;
                }
            }

            if (addInputCommandToUIStack)
            {
                UICommandInfo uiCommandInfo = new UICommandInfo(negativeInput, e.inputAction.actionId, player, isMouseInput, repeating);
                
                //Dispatch notifications
                var gUIContext = Contexts.sharedInstance.gUI;                
                // Relay listeners are notified first, and then the owner entity's UICommand
                // component is replaced.
                gUIContext.uICommandRelayEvent.value.relay?.Dispatch(uiCommandInfo);

                //Replace Component
                gUIContext.uICommandOwnerEntity.ReplaceUICommand(negativeInput, e.inputAction.actionId, player, isMouseInput, repeating);
            }

            // The inventory toggle below runs even when the command was kept off the UI stack.
            // playerId falls back to 0 when the entity has no id.
            int playerId = 0;

            if (player.hasPlayerId)
            {
                playerId = player.playerId.value;
            }

            if (e.inputAction.actionId == RewiredConsts.Action.UI_ToggleInventoryMenu)
            {
                Contexts.sharedInstance.gUI.ReplaceToggleInventoryCommand(playerId, GenericTabType.None);
            }
        }
    }

    /// <summary>
    /// Release events are emitted for all actions, so only the ids listed here react.
    /// </summary>
    void ProcessAllButtonJustReleasedCommands(InputEntity e, GameEntity player, bool isMouseInput)
    {
        int rewiredActionID = e.inputAction.actionId;

        switch (rewiredActionID)
        {
            case RewiredConsts.Action.SwapWeapon:
                // SwapWeapon is also queued on press. The hasSwapWeaponCommand check means a press
                // and release give one command unless the first was consumed in between.
                if (player != null && !player.hasSwapWeaponCommand)
                {
                    player.AddSwapWeaponCommand(Time.time + GameConfig.Instance.development.attackInputQueueDuration, 0, e.inputActionData.value, true);
                }

                break;

            case RewiredConsts.Action.Confirm:

                if (player != null)
                {
                    if (Contexts.sharedInstance.gUI.isUIInputBlocked)
                    {
                        return;
                    }

                    // Marks the GUI context as command owner and records the release on the owner
                    // entity. For mouse input, the flag on a pending UICommand is cleared in place
                    // so it is used once.
                    Contexts.sharedInstance.gUI.isUICommandOwner = true;
                    Contexts.sharedInstance.gUI.uICommandOwnerEntity.ReplaceUICommandReleased(rewiredActionID, player, isMouseInput);

                    if (isMouseInput && Contexts.sharedInstance.gUI.uICommandOwnerEntity != null && Contexts.sharedInstance.gUI.uICommandOwnerEntity.hasUICommand)
                    {
                        //Remove isMouseInput flag once used (Fix for mouse initiated input selection
                        Contexts.sharedInstance.gUI.uICommandOwnerEntity.uICommand.isMouseInput = false;
                    }
                }

                break;

            case RewiredConsts.Action.Roll:

                if (player != null)
                {
                    // Releasing Roll ends the sprint that pressing Roll started.
                    player.isSprinting = false;
                }

                break;

            case RewiredConsts.Action.Interact_Cancel:

                if (player != null && player.hasInteractCommandUpdate)
                {
                    // Invalidating the update stops ProcessAllPresssedCommands from advancing the
                    // hold timer.
                    player.interactCommandUpdate.isValid = false;
                }

                break;

            case RewiredConsts.Action.UI_Navigation_Mode_Toggle:

                // Unlike Confirm, this release is recorded without checking UI blocking or a null
                // player.
                Contexts.sharedInstance.gUI.isUICommandOwner = true;
                Contexts.sharedInstance.gUI.uICommandOwnerEntity.ReplaceUICommandReleased(rewiredActionID, player, isMouseInput);
                break;
        }
    }

    /// <summary>
    /// Advances a hold-to-interact timer while Interact_Cancel is held; the emitter sends
    /// ButtonPressed only for that action. Progress is timeHeld divided by the behavior's
    /// long-press time, so 0.25 held against 0.5 scores 0.5. Once the score reaches 1, a Long
    /// interact command is issued, and losing a valid interactable invalidates the timer.
    /// </summary>
    void ProcessAllPresssedCommands(InputEntity e, GameEntity player)
    {
        InputBehavior inputBehaviourCache = ReInput.mapping.GetInputBehaviors(e.inputPlayerId.value)[0];

        if (e.inputAction.actionId == RewiredConsts.Action.Interact_Cancel)
        {
            if (player != null && player.hasInteractCommandUpdate && player.interactCommandUpdate.isValid)
            {
                if (ValidateInteractUpateCommand(player))
                {
                    //Update Timed Data
                    float holdDuration = inputBehaviourCache.buttonLongPressTime;
                    float holdTime = player.interactCommandUpdate.timeHeld;
                    float holdScoreNormalized = holdTime / holdDuration;

                    // The score and time are stored before the increment below, so the reported
                    // score lags timeHeld by one frame's delta.
                    player.ReplaceInteractCommandUpdate(player.playerId.value, holdScoreNormalized, holdTime, true);

                    //Fire complete, clear updates, issue interact command
                    if (holdScoreNormalized >= 1)
                    {
                        player.ReplaceInteractCommand(Time.time, false, PressMode.Long, e.inputAction.actionId);
                    }
                    else //Update timer
                    {
                        // The field of the replaced component is changed directly, so no replace
                        // event is raised for the increment.
                        player.interactCommandUpdate.timeHeld += Time.deltaTime;
                    }
                }
                else //Clear timed data
                {
                    if (player.hasInteractCommandUpdate)
                    {
                        player.interactCommandUpdate.isValid = false;
                    }
                }            
            }
        }
    }


    /// <summary>
    /// Attack, roll and spell commands take a direction built from the raw axis values of actions 0
    /// and 1 as x and z, with y at zero. Most commands carry a deadline of Time.time plus a
    /// configured buffer.
    /// </summary>
    void ProcessAllJustPressedCommands(InputEntity e, GameEntity player)
    {
        int rewiredActionID = e.inputAction.actionId;

        switch (rewiredActionID)
        {
            case RewiredConsts.Action.SwapWeapon:

                if (player != null && !player.hasSwapWeaponCommand)
                {
                    player.AddSwapWeaponCommand(Time.time + GameConfig.Instance.development.attackInputQueueDuration, 0, e.inputActionData.value, true);
                }

                break;

            case RewiredConsts.Action.BasicAttack:

                if (player != null)
                {
                    Player p = ReInput.players.GetPlayer(e.inputPlayerId.value);
                    player.ReplaceAttackCommand(new Vector3(p.GetAxisRaw(0), 0, p.GetAxisRaw(1)), Time.time + GameConfig.Instance.development.attackInputQueueDuration, false);
                }

                break;

            case RewiredConsts.Action.Roll:

                if (player != null)
                {
                    Player p = ReInput.players.GetPlayer(e.inputPlayerId.value);
                    // Roll uses a fixed 0.25 second window rather than the attack queue duration.
                    // It starts sprinting until Roll is released.
                    player.ReplaceRollCommand(new Vector3(p.GetAxisRaw(0), 0, p.GetAxisRaw(1)), 0, Time.time + 0.25f, false);
                    player.isSprinting = true;
                }

                break;

            // Spell Systems

            case RewiredConsts.Action.Spell01:

                // Spell01 to Spell04 map to spell indices 0 to 3.
                ProcessSpellActions(e, player, rewiredActionID, 0);
                break;

            case RewiredConsts.Action.Spell02:

                ProcessSpellActions(e, player, rewiredActionID, 1);
                break;

            case RewiredConsts.Action.Spell03:

                ProcessSpellActions(e, player, rewiredActionID, 2);
                break;

            case RewiredConsts.Action.Spell04:

                ProcessSpellActions(e, player, rewiredActionID, 3);
                break;

            case RewiredConsts.Action.Interact:
            case RewiredConsts.Action.UI_Click:

                if (player != null)
                {
                    // Interact and UI_Click share one Regular interact command, buffered by the
                    // interactable input duration.
                    player.ReplaceInteractCommand(Time.time + GameConfig.Instance.development.interactableInputBufferDuration, false, PressMode.Regular, e.inputAction.actionId);
                }

                break;

            case RewiredConsts.Action.CharacterScreen:
            case RewiredConsts.Action.InventoryScreen:
            case MapScreenActionId:

                if (player != null)
                {
                    int playerId = 0;
                    if (player.hasPlayerId)
                        playerId = player.playerId.value;

                    GenericTabType tabType = GenericTabType.None;
                    // Only the map screen action opens a specific tab; the character and inventory
                    // screens both toggle with no tab.
                    if (e.inputAction.actionId == MapScreenActionId)
                        tabType = GenericTabType.Map;

                    Contexts.sharedInstance.gUI.ReplaceToggleInventoryCommand(playerId, tabType);
                }

                break;

            case RewiredConsts.Action.Interact_Cancel:

                //Used for making a leap of faith where it will be hard to cancel when you've already jumped off the side
                if (player != null && ValidateInteractUpateCommand(player)) 
                {                    
                    // Starts the hold timer at zero score and zero time, but only when an
                    // interactable currently accepts a held interact from this player.
                    player.ReplaceInteractCommandUpdate(player.playerId.value, 0, 0, true);
                }

                break;
        }
    }

    //Spell System shortcutted to call spell command here - refactor to use same system as toggle in future if desiring a press vs hold effect
    void ProcessSpellActions(InputEntity inputEntity, GameEntity player, int spellInputActionID, int spellIndex)
    {
        //Toggle On/Off
        if (player != null && !GameConfig.Instance.development.useLongPressSpellCast)
        {
            // This path runs only when long-press casting is off. The spell is looked up by action
            // id from the ship's equipped spells while in a ship, or from the player's own
            // otherwise. A command carrying both index and action id is issued only when a spell
            // is found.
            Player p = ReInput.players.GetPlayer(inputEntity.inputPlayerId.value);

            SpellBase spell = null;
            if (player.isInShip)
            {
                if (Contexts.sharedInstance.game.hasEquippedPlayerShipSpells)
                {
                    EquippedSpells equippedPlayerSpell = Contexts.sharedInstance.game.equippedPlayerShipSpells.value;
                    
                    if (equippedPlayerSpell!=null)
                        spell = equippedPlayerSpell.GetSpell(spellInputActionID);
                }
            }
            else
            {
                spell = player.equippedSpells.value.GetSpell(spellInputActionID);
            }

            if (spell != null)
            {
                player.ReplaceSpellCommand(spellIndex, spellInputActionID, new Vector3(p.GetAxisRaw(0), 0, p.GetAxisRaw(1)), Time.time + GameConfig.Instance.development.attackInputQueueDuration, false);
            }
        }
    }

    void ProcessAllShortPressJustReleased(InputEntity e, GameEntity player)
    {
        int rewiredActionID = e.inputAction.actionId;

        switch (rewiredActionID)
        {
            case RewiredConsts.Action.Interact:

                if (player != null)
                {
                    // A short press released issues an immediate Short interact command with no
                    // buffer, separate from the Regular one issued on press.
                    player.ReplaceInteractCommand(Time.time, false, PressMode.Short, e.inputAction.actionId);
                }

                break; 
        }
    }

    void ProcessAllJustLongPressedCommands(InputEntity e, GameEntity player)
    {
        int rewiredActionID = e.inputAction.actionId;

        switch (rewiredActionID)
        {
            case RewiredConsts.Action.BasicAttack:

                //Spell System shortcutted to call spell command here - refactor to use same system as toggle in future if desiring a press vs hold effect
                if (player != null)
                {
                    // In long-press mode, holding BasicAttack issues spell index 1 tagged with the
                    // BasicAttack action id. The attack command from the initial press is still
                    // issued.
                    if (GameConfig.Instance.development.useLongPressSpellCast)
                    {
                        Player p = ReInput.players.GetPlayer(e.inputPlayerId.value);
                        player.ReplaceSpellCommand(1, e.inputAction.actionId, new Vector3(p.GetAxisRaw(0), 0, p.GetAxisRaw(1)), Time.time + GameConfig.Instance.development.attackInputQueueDuration, false);
                    }
                }

                break;
        }
    }

    /// <summary>
    /// True when any entity with an interactable status wants interact held, lists this player
    /// among its triggered targets and the player is not sleeping. An empty group yields false.
    /// </summary>
    bool ValidateInteractUpateCommand(GameEntity playerEntity)
    {
        GameContext gameContext = Contexts.sharedInstance.game;
        IGroup<GameEntity> interactables = gameContext.GetGroup(GameMatcher.InteractableStatus);

        foreach (var e in interactables)
        {
            //We're holding interact on valid interactable
            if (e.interactable.value.interactionInputActionHeld && e.interactableStatus.triggeredTargetEntities.Contains(playerEntity) && !playerEntity.isPlayerSleeping)
            {
                return true;
            }
        }

        return false;
    }
}
