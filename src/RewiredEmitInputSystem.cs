/*
 * Bridges Rewired events into the Entitas input context. Initialize subscribes one callback per
 * player for a fixed set of event types, and each event becomes a new input entity holding player
 * id, action id and the raw event data. ProcessInputActions reads these entities and then flags
 * them destroyed. Execute polls axis values into axis components every frame, and TearDown removes
 * the same subscriptions, so the two lists must stay matched when an event is added.
 */
using Entitas;
using Rewired;
using System;
using Entitas.Unity;
using Entitas.CodeGeneration.Attributes;
using Rewired.Data.Mapping;
using UnityEngine;

public class RewiredEmitInputSystem : IInitializeSystem, ISystem, IExecuteSystem, ITearDownSystem
{
    InputContext inputContext;
    IGroup<InputEntity> inputAxisEntities;
    IGroup<InputEntity> cameraPanInputAxisEntities;

    public RewiredEmitInputSystem(Contexts contexts)
    {
        inputContext = contexts.input;

        // Only entities carrying both InputAxis and CameraPanInputAxis are updated, and Execute
        // also writes their map axis components.
        inputAxisEntities = inputContext.GetGroup(InputMatcher.AllOf(InputMatcher.InputAxis, InputMatcher.CameraPanInputAxis));
    }

    /// <summary>
    /// Subscriptions without an action id fire for every action, while those with one fire only for
    /// that action. As a result, repeating events reach ProcessInputActions only for the pan,
    /// toggle and skip actions listed.
    /// </summary>
    public void Initialize()
    {
        // Every Rewired player receives the same subscriptions.
        for (int i = 0; i < ReInput.players.playerCount; i++)
        {
            Player p = ReInput.players.GetPlayer(i);

            // Direct Input   
            p.AddInputEventDelegate(OnInputUpdate, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed);
            p.AddInputEventDelegate(OnInputUpdate, UpdateLoopType.Update, InputActionEventType.ButtonJustReleased);
            p.AddInputEventDelegate(OnInputUpdate, UpdateLoopType.Update, InputActionEventType.NegativeButtonJustPressed);

            // Repeating Press
            p.AddInputEventDelegate(OnInputUpdate, UpdateLoopType.Update, InputActionEventType.ButtonRepeating, RewiredConsts.Action.UI_Navigation_Mode_HorzPanCamera);
            p.AddInputEventDelegate(OnInputUpdate, UpdateLoopType.Update, InputActionEventType.NegativeButtonRepeating, RewiredConsts.Action.UI_Navigation_Mode_HorzPanCamera);
            p.AddInputEventDelegate(OnInputUpdate, UpdateLoopType.Update, InputActionEventType.ButtonRepeating, RewiredConsts.Action.UI_Navigation_Mode_VertPanCamera);
            p.AddInputEventDelegate(OnInputUpdate, UpdateLoopType.Update, InputActionEventType.NegativeButtonRepeating, RewiredConsts.Action.UI_Navigation_Mode_VertPanCamera);
            p.AddInputEventDelegate(OnInputUpdate, UpdateLoopType.Update, InputActionEventType.ButtonRepeating, RewiredConsts.Action.UI_Navigation_Mode_Toggle);
            // Holding skip repeats, which is what fast-forwards a cut-scene (CutSceneFastForwardHandler).
            p.AddInputEventDelegate(OnInputUpdate, UpdateLoopType.Update, InputActionEventType.ButtonRepeating, RewiredConsts.Action.SkipCutScene);

            // Long Press
            p.AddInputEventDelegate(OnInputUpdate, UpdateLoopType.Update, InputActionEventType.ButtonJustLongPressed);

            // Short Press
            p.AddInputEventDelegate(OnInputUpdate, UpdateLoopType.Update, InputActionEventType.ButtonShortPressJustReleased);

            // Complex Press
            p.AddInputEventDelegate(OnInputUpdate, UpdateLoopType.Update, InputActionEventType.ButtonPressed, RewiredConsts.Action.Interact_Cancel);

            //To Enable "Press and Hold" behaviours
            float uIButtonPressedStartDelay = GameConfig.Instance.UIConfigRef.UIButtonPressedStartDelay;
            // Confirm also fires after being held for the configured UI start delay, which is
            // passed as the event's argument.
            p.AddInputEventDelegate(OnInputUpdate, UpdateLoopType.Update, InputActionEventType.ButtonJustPressedForTime, RewiredConsts.Action.Confirm, new object[] { uIButtonPressedStartDelay });
        }
    }

    /// <summary>
    /// Component fields are written in place rather than replaced, so no component events are
    /// raised and readers must poll the values.
    /// </summary>
    public void Execute()
    {
        foreach (var e in inputAxisEntities)
        {
            Player p = ReInput.players.GetPlayer(e.inputAxis.playerId);

            // Movement reads actions 0 and 1 and camera pan reads 60 and 61 through GetAxis, while
            // map panning below uses GetAxisRaw.
            e.inputAxis.x = p.GetAxis(0);
            e.inputAxis.y = p.GetAxis(1);

            e.cameraPanInputAxis.pitch = p.GetAxis(60);
            e.cameraPanInputAxis.yaw   = p.GetAxis(61);

            e.mapUIInputAxis.x = p.GetAxisRaw(RewiredConsts.Action.UI_Navigation_Mode_HorzPanCamera);
            e.mapUIInputAxis.y = p.GetAxisRaw(RewiredConsts.Action.UI_Navigation_Mode_VertPanCamera);
            e.mapUIInputZoomAxis.value = p.GetAxis(RewiredConsts.Action.UI_Navigation_MapZoom);
        }
    }

    public void TearDown()
    {
        for (int i = 0; i < ReInput.players.playerCount; i++)
        {
            Player p = ReInput.players.GetPlayer(i);
            p.RemoveInputEventDelegate(OnInputUpdate, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed);
            p.RemoveInputEventDelegate(OnInputUpdate, UpdateLoopType.Update, InputActionEventType.ButtonJustReleased);
            p.RemoveInputEventDelegate(OnInputUpdate, UpdateLoopType.Update, InputActionEventType.NegativeButtonJustPressed);
            p.RemoveInputEventDelegate(OnInputUpdate, UpdateLoopType.Update, InputActionEventType.ButtonRepeating, RewiredConsts.Action.UI_Navigation_Mode_HorzPanCamera);
            p.RemoveInputEventDelegate(OnInputUpdate, UpdateLoopType.Update, InputActionEventType.NegativeButtonRepeating, RewiredConsts.Action.UI_Navigation_Mode_HorzPanCamera);
            p.RemoveInputEventDelegate(OnInputUpdate, UpdateLoopType.Update, InputActionEventType.ButtonRepeating, RewiredConsts.Action.UI_Navigation_Mode_VertPanCamera);
            p.RemoveInputEventDelegate(OnInputUpdate, UpdateLoopType.Update, InputActionEventType.NegativeButtonRepeating, RewiredConsts.Action.UI_Navigation_Mode_VertPanCamera);
            p.RemoveInputEventDelegate(OnInputUpdate, UpdateLoopType.Update, InputActionEventType.ButtonRepeating, RewiredConsts.Action.UI_Navigation_Mode_Toggle);
            p.RemoveInputEventDelegate(OnInputUpdate, UpdateLoopType.Update, InputActionEventType.ButtonRepeating, RewiredConsts.Action.SkipCutScene);
            p.RemoveInputEventDelegate(OnInputUpdate, UpdateLoopType.Update, InputActionEventType.ButtonJustLongPressed);
            p.RemoveInputEventDelegate(OnInputUpdate, UpdateLoopType.Update, InputActionEventType.ButtonShortPressJustReleased);
            p.RemoveInputEventDelegate(OnInputUpdate, UpdateLoopType.Update, InputActionEventType.ButtonPressed, RewiredConsts.Action.Interact_Cancel);
            p.RemoveInputEventDelegate(OnInputUpdate, UpdateLoopType.Update, InputActionEventType.ButtonJustPressedForTime, RewiredConsts.Action.Confirm);
        }
    }

    /// <summary>
    /// Each event creates its own entity, so several events in one frame yield several entities for
    /// the priority filter to rank.
    /// </summary>
    private void OnInputUpdate(InputActionEventData data)
    {
        InputEntity e = inputContext.CreateEntity();
        e.AddInputPlayerId(data.playerId);
        e.AddInputAction(data.actionId);
        e.AddInputActionData(data);
    }
}
