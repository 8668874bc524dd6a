/*
 * Manages Rewired controller-to-player assignment for up to two local players and reports changes
 * through relays. At start it records each joystick whose hardware GUID is not excluded, applies
 * the saved dead zone and subscribes to connect and disconnect events. It then resets and ends
 * assignment, which puts everything on the system player and hands unclaimed controllers back to
 * player 0. Player-2 assignment follows the same pattern: a reset, then a coroutine that waits for
 * cancel or any button, giving the pressing controller to player 1 before EndAssignment returns
 * the rest to player 0. ResetAssignment stops all coroutines, so it must run before that coroutine
 * starts.
 */
using DG.Tweening;
using Gardaro;
using Rewired;
using Rewired.Data.Mapping;
using Sigtrap.Relays;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable 0618

public class ControllerManager : SingletonMonoBehaviour<ControllerManager>
{
    public Relay<int> OnControllerConnected = new Relay<int>();
    public Relay<int> OnControllerDisconnected = new Relay<int>();
    public Relay<int> OnControllerCountChanged = new Relay<int>();
    /// <summary>
    /// The int is a player ID from AssignControllerToPlayer, EndAssignment and
    /// AssignAvailableControllers, but the connected controller's ID from the connect handler.
    /// </summary>
    public Relay<int> OnControllerAssigned = new Relay<int>();
    /// <summary>
    /// Set to 2 by the player-2 paths and back to 1 only by EnableSinglePlayerMode. The connect
    /// handler gives new joysticks to player 0 only while it is 1.
    /// </summary>
    public int playerNum = 1;

    /// <summary>
    /// IDs of connected joysticks whose GUID is not excluded. Because EndAssignment and
    /// GetControllerCount read only this list, excluded joysticks stay on the system player and are
    /// not counted.
    /// </summary>
    List<int> supportedJoysticks = new List<int>();

    [SerializeField]
    List<HardwareJoystickMap> excludeControllers;

    /// <summary>
    /// When set, the prompt loop re-reads the system player and re-enables its category 2 maps
    /// before the next poll.
    /// </summary>
    bool refetch = false;

    public void StartPlayer2Assignment(System.Action<bool> onCompleteCallback)
    {
        // The reset comes first because it stops all coroutines; starting GetInput before it would
        // cancel the new prompt at once.
        ResetAssignment();

        StartCoroutine(GetInput(onCompleteCallback));
    }

    /// <summary>
    /// After the reset, player 1 holds nothing, so EndAssignment gives every supported joystick
    /// plus keyboard and mouse to player 0.
    /// </summary>
    public void EnableSinglePlayerMode()
    {
        playerNum = 1;
        ResetAssignment();
        EndAssignment();

        Contexts.sharedInstance.gameState.isCoOpMode = false;
    }

    /// <summary>
    /// Hands a joystick to player 1 without a prompt. With none connected, it returns right after
    /// the reset, leaving controllers on the system player and playerNum unchanged.
    /// </summary>
    public void ForceControllerAssignment()
    {
        ResetAssignment();
        UnityEngine.Debug.Log($"assigning {ReInput.controllers.Joysticks.Count}");
        if (ReInput.controllers.Joysticks.Count < 1)
        {
            return;
        }

        playerNum = 2;
        Player sys = ReInput.players.GetSystemPlayer();
        // After the reset the system player holds every joystick, so this is its first listed one,
        // whether supported or not.
        var controller = sys.controllers.Joysticks[0];
        Player player = ReInput.players.GetPlayer(1);

        AssignControllerToPlayer(player, controller);


        UnityEngine.Debug.Log($"Assignment complete {player.controllers.joystickCount}");

        EndAssignment();
    }

    //Will set playerNum to 2 if assignment is succesful 
    public void AssignToPlayer2(System.Action<bool> onCompleteCallback)
    {
        // With no joystick connected, the callback gets false even when a keyboard was pressed,
        // and player 1 gets nothing.
        if (ReInput.controllers.Joysticks.Count < 1)
        {
            onCompleteCallback(false);
        }
        else
        {
            // The last active controller may be a keyboard, mouse or joystick;
            // AssignControllerToPlayer handles each type.
            var ctrller = ReInput.controllers.GetLastActiveController();

            Debug.Log($"{ctrller.type}  {ctrller.id}");
            // The callback runs before player 1 receives the controller, so code inside it sees
            // the old assignment.
            onCompleteCallback(true);
            playerNum = 2;
            Player player = ReInput.players.GetPlayer(1);

            AssignControllerToPlayer(player, ctrller);
        }

        // EndAssignment then returns the remaining supported joysticks to player 0, and also
        // keyboard and mouse when player 1 holds neither.
        EndAssignment();
        StopAllCoroutines();
    }


    IEnumerator GetInput(System.Action<bool> onCompleteCallback)
    {
        Player sys = ReInput.players.GetSystemPlayer();
        // Enables the system player's category 2 maps so its actions can be polled; they are all
        // disabled again once the loop is left.
        sys.controllers.maps.SetMapsEnabled(true, 2);

        while (true)
        {
            if (refetch)
            {
                Debug.Log("refetch");
                sys = ReInput.players.GetSystemPlayer();
                sys.controllers.maps.SetMapsEnabled(true, 2);
                refetch = false;
            }

            // Cancel is tested twice: through the system player's action, and below through its
            // raw button maps.
            int cancelActionId = 15;
            if (sys.GetButtonDown(cancelActionId))
            {
                Debug.Log("ControllerPrompt::Cancel");
                //Cancel assignment
                CancelAssignment();
                onCompleteCallback(false);
                break;
            }

            // Any button on any controller ends the prompt. Before it counts as the join press, it
            // is checked against the system player's cancel bindings.
            if (ReInput.controllers.GetAnyButtonDown())
            {

                //check if the input is a cancel button, because it is possible that system player's UI cancel action mapping is the same button as another player's UI cancel action mapping. Works for keyboard and joystick buttons.
                if (IsSystemPlayerActionMapButtonDown(cancelActionId))
                {
                    Debug.Log("*** IsSystemPlayerActionMapButtonDown true : ControllerPrompt::Cancel");
                    CancelAssignment();
                    onCompleteCallback(false);
                    break;
                }

                Debug.Log("Start assignment of controllers to players ... ");
                // The outer callback runs before the co-op flag is set, so listeners reacting to
                // success still read the old flag.
                AssignToPlayer2((success) => {
                    onCompleteCallback(success);
                    if (success) Contexts.sharedInstance.gameState.isCoOpMode = true;
                });

                break;
            }
            yield return null;
        }
        sys.controllers.maps.SetAllMapsEnabled(false);
    }


    /// <summary>
    /// Collects every button pressed this frame on controllers held by the system player. Returns
    /// true when one of them has the same element identifier ID as a button binding for the action
    /// in any system player map, and false otherwise.
    /// </summary>
    private bool IsSystemPlayerActionMapButtonDown(int actionID)
    {
        Player sys = ReInput.players.GetSystemPlayer();
        var action = ReInput.mapping.GetAction(actionID);
        List<Controller.Button> buttons = new List<Controller.Button>();
        foreach (Controller controller in sys.controllers.Controllers)
        {
            foreach (Controller.Button button in controller.Buttons)
            {
                if (button.justPressed == true)
                {
                    buttons.Add(button);
                }
            }
        }
        foreach (ControllerMap map in sys.controllers.maps.GetAllMaps())
        {
            foreach (ActionElementMap entry in map.ButtonMapsWithAction(actionID))
            {
                if (buttons.Find(item => item.elementIdentifier.id == entry.elementIdentifierId) != null) return true;
            }
        }
        return false;
    }


    public void AssignControllerToPlayer(Player player, Controller controller)
    {
        UnityEngine.Debug.Log("Assigning controllers");

        // Keyboard and mouse travel together: either type gives both to the player and removes
        // both from every player in the Players list. Other controller types change nothing, but
        // the relay still fires.
        if (controller.type == ControllerType.Keyboard || controller.type == ControllerType.Mouse)
        {
            AssignKBMToPlayer(player, true);
        }
        else if (controller.type == ControllerType.Joystick)
        {
            AssignJoystickToPlayer(player, controller as Joystick, true);
        }

        OnControllerAssigned?.Dispatch(player.id);
    }


    public void EndAssignment()
    {
        Player player0 = ReInput.players.GetPlayer(0);
        Player player1 = ReInput.players.GetPlayer(1);

        //need to reassign joysticks that are still not assigned anywhere
        foreach (var jid in supportedJoysticks)
        {
            // Only supported IDs are walked, so excluded joysticks stay wherever the last reset
            // left them.
            var joystick = ReInput.controllers.GetController<Joystick>(jid);
            if (!player1.controllers.Joysticks.Contains(joystick))
#pragma warning disable 0618
                AssignJoystickToPlayer(player0, joystick, true);
        }

        // Keyboard and mouse go to player 0 unless player 1 already holds at least one of them.
        if (!player1.controllers.hasKeyboard && !player1.controllers.hasMouse)
#pragma warning disable 0618
            AssignKBMToPlayer(player0, true);

        // Each assignment path ends with this refresh command to the shared input context.
        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Refresh);
        OnControllerAssigned?.Dispatch(0);
    }

    void Start()
    {
        // Only joysticks present at start are scanned here; later ones go through the connect
        // handler.
        foreach (Joystick j in ReInput.controllers.Joysticks)
        {
            if (!excludeControllers.Exists(map => map.Guid.Equals(j.hardwareTypeGuid)))
            {
                supportedJoysticks.Add(j.id);
                SetControllerDeadZone(j);
            }
        }

        ReInput.ControllerConnectedEvent += ReInput_OnControllerConnected;
        ReInput.ControllerDisconnectedEvent += ReInput_OnControllerDisconnected;

        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Refresh);

        // Reset then end leaves supported joysticks, keyboard and mouse on player 0, and excluded
        // joysticks on the system player.
        ResetAssignment();
        EndAssignment();
    }

    private void ReInput_OnControllerConnected(ControllerStatusChangedEventArgs args)
    {
        UnityEngine.Debug.Log(
            "A controller was connected! Name = " + args.name + " Id = " + args.controllerId +
	        " Type = " + args.controllerType
        );


        // Keyboard and mouse connections are only logged, not tracked or counted.
        if (args.controllerType != ControllerType.Joystick) return;


        // Excluded joysticks return before any relay fires, so listeners never hear of them.
        if (excludeControllers.Exists(map => map.Guid.Equals(args.controller.hardwareTypeGuid)))
        {
            return;
        }

        supportedJoysticks.Add(args.controllerId);
        Debug.Log("Joystick auto assgined!!");
        var joystick = args.controller as Joystick;
        // Rewired's auto-assign runs first. The manual step below covers only a joystick that no
        // playing player holds afterwards, and only in single-player mode.
        ReInput.controllers.AutoAssignJoystick(joystick);

#pragma warning disable 0618
        if (!ValidateAssignedControllerForActivePlayers(joystick))
        {
            if (playerNum == 1)
            {
                var player = ReInput.players.GetPlayer(0);
                AssignJoystickToPlayer(player, joystick, true);
            }
        }

        OnControllerAssigned?.Dispatch(args.controllerId);

        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Refresh);

        OnControllerConnected.Dispatch(args.controllerId);
        OnControllerCountChanged.Dispatch(GetControllerCount());

        SetControllerDeadZone(joystick);
    }


    private void SwitchJoysticksAssignment(Joystick newJoystick)
    {
    }

    /// <summary>
    /// True as soon as one player with isPlaying set holds the controller; false when none does.
    /// </summary>
    bool ValidateAssignedControllerForActivePlayers(Controller controller)
    {
        foreach (Player p in ReInput.players.AllPlayers)
        {
            if (p.isPlaying && p.controllers.ContainsController(controller))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Walks each joystick still held by player 9999999. It goes to player 1 only when player 0
    /// already has a joystick and the game is in co-op, otherwise to player 0. Example: in co-op
    /// with player 0 empty, the first such joystick goes to player 0 and the second to player 1.
    /// </summary>
    public void AssignAvailableControllers()
    {
        UnityEngine.Debug.Log("Assigning available joysticks");
        Player player0 = ReInput.players.GetPlayer(0);
        Player player1 = ReInput.players.GetPlayer(1);
        Player system = ReInput.players.GetPlayer(9999999);

        foreach (Joystick joystick in ReInput.controllers.Joysticks)
        {
            if (ReInput.controllers.IsJoystickAssignedToPlayer(joystick.id, 9999999))
            {
                if (player0.controllers.joystickCount > 0)
                {
                    if (Contexts.sharedInstance.gameState.isCoOpMode)
                    {
                        AssignJoystickToPlayer(player1, joystick, true);
                        OnControllerAssigned?.Dispatch(1);
                    }
                    else
                    {
                        AssignJoystickToPlayer(player0, joystick, true);
                        OnControllerAssigned?.Dispatch(0);
                    }
                }
                else
                {
                    AssignJoystickToPlayer(player0, joystick, true);
                    OnControllerAssigned?.Dispatch(0);
                }
            }

            Debug.Log($"Is joystick {joystick.name}" +
                $"is assigned at all {ReInput.controllers.IsJoystickAssigned(joystick)}" +
                $"assigned to p1{ReInput.controllers.IsJoystickAssignedToPlayer(joystick.id, 0)}  to p2{ReInput.controllers.IsJoystickAssignedToPlayer(joystick.id, 1)}");
        }

        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Refresh);
    }

    public void CancelAssignment()
    {
        EndAssignment();
        StopAllCoroutines();
    }

    private void ReInput_OnControllerDisconnected(ControllerStatusChangedEventArgs args)
    {
        Debug.Log(
            "A controller is being disconnected! Name = " + args.name + " Id = " + args.controllerId +
	        " Type = " + args.controllerType
        );

        // List.Remove does nothing for IDs never added, such as excluded joysticks or keyboards,
        // so every disconnect is handled the same way.
        supportedJoysticks.Remove(args.controllerId);

        OnControllerDisconnected.Dispatch(args.controllerId);
        OnControllerCountChanged.Dispatch(GetControllerCount());
    }

    /// <summary>
    /// removeFromOtherPlayers is passed straight to Rewired; true moves the joystick rather than
    /// sharing it.
    /// </summary>
    void AssignJoystickToPlayer(Player player, Joystick joystick, bool removeFromOtherPlayers)
    {
        Debug.Log("[GA_DEBUG]:ControllerManager::AssignJoystickToPlayer(player.id=" + player.id + ")");
        player.controllers.AddController(joystick, removeFromOtherPlayers);
        Debug.Log("[GA_DEBUG]:Assigned " + joystick.name + " to Player " + player.name);
    }

    /// <summary>
    /// Clears both flags on every player in ReInput.players.Players before setting them on this
    /// player.
    /// </summary>
    void AssignKBMToPlayer(Player player, bool removeFromOtherPlayers)
    {
        if (removeFromOtherPlayers)
        {
            // Remove Keyboard and Mouse from all other players
            foreach (Player p in ReInput.players.Players)
            {
                p.controllers.hasKeyboard = p.controllers.hasMouse = false;
            }
        }

        // Assign Keyboard and Mouse to the Player
        player.controllers.hasKeyboard = player.controllers.hasMouse = true;
    }

    /// <summary>
    /// Moves every connected joystick, excluded ones too, to the system player. Clears keyboard and
    /// mouse on all players, system included, then gives both back to the system player. Finally
    /// stops this component's coroutines, ending any running prompt.
    /// </summary>
    public void ResetAssignment()
    {
        Player sys = ReInput.players.GetSystemPlayer();
        Debug.Log("System player in reset assignment: " + sys.id);
        foreach (Joystick joystick in ReInput.controllers.Joysticks)
        {
            AssignJoystickToPlayer(sys, joystick, true);
        }

        foreach (Player p in ReInput.players.GetPlayers(true))
        {
            p.controllers.hasKeyboard = p.controllers.hasMouse = false;
        }

        sys.controllers.hasKeyboard = sys.controllers.hasMouse = true;

        StopAllCoroutines();
    }

    bool IsSupportedJoystick(Joystick joystick)
    {
        return supportedJoysticks.Contains(joystick.id);
    }

    /// <summary>
    /// Mice are not counted. Example: two supported pads with the keyboard enabled give 3.
    /// </summary>
    public int GetControllerCount()
    {
        int n = supportedJoysticks.Count + (ReInput.controllers.Keyboard.enabled ? 1 : 0);
        return n;
    }

    /// <summary>
    /// Searches non-system players for one holding both keyboard and mouse; returns -1 when none
    /// does.
    /// </summary>
    public int GetKBMPlayerID()
    {
        foreach (var player in ReInput.players.GetPlayers(false))
        {
            if (player.controllers.hasKeyboard && player.controllers.hasMouse)
            {
                return player.id;
            }
        }
        return -1;
    }

    void LogDebugInformation()
    {
        UnityEngine.Debug.Log("Rewired found " + ReInput.controllers.joystickCount + " joysticks attached.");
        for (int i = 0; i < ReInput.controllers.joystickCount; i++)
        {
            Joystick joystick = ReInput.controllers.Joysticks[i];
            UnityEngine.Debug.Log("[" + i + "] Joystick: " + joystick.name
                + "\nHardware Name: " + joystick.hardwareName
                + "\nHardware Identifier: " + joystick.hardwareIdentifier
                + "\nIs Recognized: " + (joystick.hardwareTypeGuid != Guid.Empty ? "Yes" : "No")
                + "\nIs Assigned: " + (ReInput.controllers.IsControllerAssigned(joystick.type, joystick) ? "Yes" : "No")
            );
        }

        foreach (var player in ReInput.players.Players)
        {
            UnityEngine.Debug.Log("PlayerId = " + player.id + " is assigned " + player.controllers.joystickCount + " joysticks.");

            foreach (var joystick in player.controllers.Joysticks)
            {
                UnityEngine.Debug.Log("Joystick: " + joystick.name + "\nIs Recognized: " + (joystick.hardwareTypeGuid != Guid.Empty ? "Yes" : "No")
                );
                foreach (var map in player.controllers.maps.GetMaps(joystick.type, joystick.id))
                {
                    UnityEngine.Debug.Log("Controller Map:\nCategory = " + ReInput.mapping.GetMapCategory(map.categoryId).name +
                        "\nLayout = " + ReInput.mapping.GetJoystickLayout(map.layoutId).name +
                        "\nenabled = " + map.enabled
                    );

                    foreach (var emap in map.GetElementMaps())
                    {
                        InputAction action = ReInput.mapping.GetAction(emap.actionId);
                        // Bindings whose action lookup fails are skipped.
                        if (action == null) continue;
                        UnityEngine.Debug.Log("Action \"" + action.name + "\" is bound to \"" + emap.elementIdentifierName + "\"");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Maps a 0–1 setting onto a dead zone from 0.05 to 0.5; t = 0.5 gives 0.275. Mathf.Lerp clamps
    /// t, so values outside that range give the end values.
    /// </summary>
    public float GetDeadZone(float t)
    {
        float minValue = .05f;
        float maxValue = .5f;

        return Mathf.Lerp(minValue, maxValue, t);
    }

    public void SetControllerDeadzone(float deadzoneModifier)
    {
        // Walks players with IDs 0 to playerCount - 1, so a joystick held only by a player outside
        // that range keeps its old dead zone.
        for (int playerCounter = 0; playerCounter < ReInput.players.playerCount; playerCounter++)
        {
            Player player = ReInput.players.GetPlayer(playerCounter);

            for (int joystickCounter = 0; joystickCounter < player.controllers.joystickCount; joystickCounter++)
            {
                Joystick joystick = player.controllers.Joysticks[joystickCounter];
                float deadzoneAmount = GetDeadZone(deadzoneModifier);
                joystick.calibrationMap.GetAxis(0).deadZone = deadzoneAmount;
                joystick.calibrationMap.GetAxis(1).deadZone = deadzoneAmount;
            }
        }
    }

    /// <summary>
    /// Gives a joystick that joins the saved dead zone on axes 0 and 1, as SetControllerDeadzone
    /// does for the assigned ones.
    /// </summary>
    public void SetControllerDeadZone(Joystick joystick)
    {
        // The saved setting is read at call time.
        float deadzoneAmount = GetDeadZone(SaveGameManager.Instance.saveSettings.controllerDeadzone);
        joystick.calibrationMap.GetAxis(0).deadZone = deadzoneAmount;
        joystick.calibrationMap.GetAxis(1).deadZone = deadzoneAmount;
    }
}
