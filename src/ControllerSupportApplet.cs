using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Gardaro;
using Rewired;
using Sigtrap.Relays;

public class ControllerSupportApplet : SingletonMonoBehaviour<ControllerSupportApplet>
{
#if !UNITY_2023_1
    private const string HandheldName = "Nintendo Switch Console™";

    public enum ControllerSupportType
    {
        NONE,
        SINGLE_PLAYER,
        TWO_PLAYERS,
        ANY_PLAYERS
    }

    public Relay OnAppletShowEvent      = new Relay();
    public Relay OnAppletShowCompleteEvent = new Relay();
    public Relay OnAppletShowVisualCompleteEvent = new Relay();

    public bool isAnyButtonPressed = false;
    private ControllerSupportCallback callback = null;
    private ControllerSupportFuncCallback func = null;
    private ControllerSupportType    type  = ControllerSupportType.NONE;

    public bool isBlocked = false;
    private bool isLoading = false;
    private bool checkControllers = false;
    private float deltaTime = 0.0f;

    public delegate void ControllerSupportCallback(int playerCount);
    public delegate void ControllerSupportFuncCallback();

    protected override void Awake()
    {
        base.Awake();
    }

    public void SetLoading()
    {
        isLoading = true;
    }

    public void UnsetLoading()
    {
        StartCoroutine(SetUnloaded());
    }

    public void ResetLoading()
    {
        isLoading = false;
    }

    public void ShowApplet(ControllerSupportType showType
        = ControllerSupportType.NONE,
        ControllerSupportCallback callback
        = null,
        ControllerSupportFuncCallback funcCallback
        = null)
    {
        Debug.Log("[SWITCH] ---- Calling ShowApplet");
        Debug.LogFormat("Flags isBlocked={0} isLoading={1} checkControllers={2} isAnyButtonPressed={3}", isBlocked, isLoading, checkControllers, isAnyButtonPressed);

        bool isCoopMode = Contexts.sharedInstance.gameState.isCoOpMode;
        if (showType == ControllerSupportType.NONE)
        {
            showType = isCoopMode ?
                ControllerSupportType.TWO_PLAYERS :
                ControllerSupportType.SINGLE_PLAYER;
        }

        Debug.Log(string.Format("[GA][ControllerSupportApplet][DelayShowControllerSupportApplet] : type={0}, block={1}", showType, isBlocked));
        if (!isBlocked)
        {
            isBlocked = true;
            Debug.Log("Set callback");
            if (callback == null)
            {
                this.callback = SetPlayerMode;
            }
            else
            {
                this.callback = (int playercount) =>
                {
                    this.SetPlayerMode(playercount);
                    callback(playercount);
                };
            }
            this.func = funcCallback;
            StartCoroutine(SetupControllerSupportApplet(showType));
        }
    }

    public void CheckHandheldController(string controllerName, bool isConnected)
    {
    }

    private bool IsHandheldController(string controllername)
    {
        return HandheldName.Equals(controllername);
    }

    private void SetPlayerMode(int playerCount)
    {
        Debug.Log(string.Format("[GA][ControllerSupportApplet][SetPlayerMode] : playerCount={0}", playerCount));
        Player player2 = ReInput.players.GetPlayer(1);

        if (playerCount == 2)
        {
            player2.isPlaying = true;
            Contexts.sharedInstance.gameState.isCoOpMode = true;
            ControllerManager.Instance.playerNum = 2;
            Contexts.sharedInstance.game.CreateEntity().isAddPlayerEvent = true;
            Contexts.sharedInstance.game.isRemovePlayerEvent = false;
        }
        else
        {
            player2.isPlaying = false;
            ControllerManager.Instance.playerNum = 1;
            Contexts.sharedInstance.gameState.isCoOpMode = false;
            Contexts.sharedInstance.game.isRemovePlayerEvent = true;
            ControllerManager.Instance.ResetAssignment();
            ControllerManager.Instance.AssignAvailableControllers();
            Debug.Log("[ControllerSupportApplet] ---- isCoopMode false, firing isRemovePlayerEvent");
            if (Contexts.sharedInstance.gUI.inventoryPanel != null &&
                Contexts.sharedInstance.gUI.inventoryPanel.value.isShowing)
            {
                Contexts.sharedInstance.gUI.ReplaceToggleInventoryCommand(0, GenericTabType.None);
            }
        }
    }

    private IEnumerator SetupControllerSupportApplet(ControllerSupportType type)
    {
        yield return null;

        this.type = type;

        yield return null;
    }

    private IEnumerator UnblockControllerSupportApplet()
    {
        yield return null;
        isBlocked = false;
        
        Debug.Log("[SWITCH] --- OnAppletShowVisualCompleteEvent Dispatch");
        OnAppletShowVisualCompleteEvent?.Dispatch();
        
        yield return null;
        if (Contexts.sharedInstance.input.GetCurrentInputState() == InputState.UI)
        {
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop);
        }
        
        Debug.Log("[SWITCH] --- OnAppletShowCompleteEvent Dispatch");
        OnAppletShowCompleteEvent?.Dispatch();
    }
    

    private IEnumerator SetUnloaded()
    {
        yield return null;
        isLoading = false;
        yield return null;
    }

    public void DoUpdate()
    {
    }
#endif
}
