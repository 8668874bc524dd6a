/*
 * Runs the solo, co-op and quit choice screen. Choosing co-op raises a prompt-to-add-player event,
 * and a coroutine waits until no prompt remains. If an add-player event exists by then, it marks
 * the screen to proceed, activates the second player and plays a join sound; if not, it restores
 * input on the co-op button. When the hide completes with proceedToNextScreen set, it starts the
 * game or shows nextScreen. Whenever the screen finishes showing, any existing second player is
 * removed and single-player mode comes back.
 */
using System;
using Entitas;
using Entitas.Unity;
using Gardaro;
using ProjectStar;
using Rewired;
using Sigtrap.Relays;
using UnityEngine;

public class UIGameModeScreen : UIScreen
{
    #region PROPERTIES

    [Header("[ Game Mode Variables ]")]

    public UIButton playSoloButton;

    public UIButton playCoopButton;

    public UIButton quitButton;

    public UIScreen nextScreen;

    private bool proceedToNextScreen = false;

    GameContext gameContext;
    #endregion

    public override void InitializeScreen()
    {
        quitButton.OnSelectionConfirmed.AddListener(AcceptQuittingGame);

        base.InitializeScreen();

        onPanelShowCompleted.AddListener(RestoreSinglePlayerStatus);

        playCoopButton.OnSelectionConfirmed.AddListener((btn, playerId) =>
        {
            DisplayPromptToConnectPlayer(btn, playerId);
        });

        gameContext = Contexts.sharedInstance.game;
    }

    public override void Show(UIButton activateBtn)
    {
        // Resetting the flag on every Show keeps a join from an earlier visit from affecting this
        // visit's hide.
        proceedToNextScreen = false;
        base.Show(activateBtn);
    }

    protected override void HideComplete(Action hideAnimCompleted)
    {
        base.HideComplete(hideAnimCompleted);
        if(proceedToNextScreen)
        {
            // With no next screen assigned, proceeding goes straight to starting the game with
            // feedback.
            if (nextScreen == null)
            {
                SceneManagementHelper.TransitToStartGame(playFeedback: true);
            }
            else
            {
                nextScreen?.Show(playCoopButton);
                canvasGroup.blocksRaycasts = true;
                controllerPanel.navigationTracker.haltNavigation = false;
            }
        }
    }

    void RestoreSinglePlayerStatus()
    {
        // Player id 1 is the second player, and the entity exists only if one joined before the
        // player came back to this screen.
        GameEntity secondPlayerEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);
        if(secondPlayerEntity != null)//This happens when the player has started MEWGAME, so second player chosen gender, started the game and then went back
        {
            GameObject secondPlayerGameObject = secondPlayerEntity.transform.value.gameObject;
            secondPlayerGameObject.GetComponent<PlayerBehaviour>().DisablePlayer();
            // The player behaviour is disabled first, then the entity is stripped and the
            // GameObject unlinked from it. After that, the controller manager is returned to
            // single-player mode and the add-player flag is cleared.
            secondPlayerEntity.RemoveAllComponents();
            secondPlayerGameObject.SafeUnlink();
            SingletonMonoBehaviour<ControllerManager>.Instance.EnableSinglePlayerMode();
            gameContext.isAddPlayerEvent = false;
        }
    }

    void DisplayPromptToConnectPlayer(UIButton button, int playerID)
    {
        Contexts.sharedInstance.game.CreatePromptAddPlayerEvent();
        StartCoroutine(PollForAdditionalPlayers());

        // Raycasts and navigation stay blocked while the prompt is up. The coroutine releases them
        // on cancel, and HideComplete releases them when moving to nextScreen.
        canvasGroup.blocksRaycasts = false;
        controllerPanel.navigationTracker.haltNavigation = true;
    }

    void AcceptQuittingGame(UIButton btn, int playerID)
    {
        Application.Quit();
    }

    System.Collections.IEnumerator PollForAdditionalPlayers()
    {
        IGroup<GameEntity> promptAddPlayerEvents = gameContext.GetGroup(GameMatcher.PromptAddPlayerEvent);

        // The loop waits one frame per check and ends once no prompt entity is left, whether the
        // player joined or cancelled.
        while(promptAddPlayerEvents.count > 0)
        {
            yield return null;
        }

        //Check that second player added (this can end via a player join or if they cancel) and this is not triggered when the user leaves this screen
        if (gameContext.GetGroup(GameMatcher.AddPlayerEvent).count > 0)
        {
            proceedToNextScreen = true;
            playCoopButton.DeselectConfirm();
            GameObject secondPlayer = Contexts.sharedInstance.game.secondPlayer.value;
            if(!secondPlayer.activeInHierarchy)
            {
                secondPlayer.SetActive(true);
            }
            Contexts.sharedInstance.audio.PlaySound(AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.newPlayerJoinSFX, default, float.PositiveInfinity);
        }
        else
        {
            // On cancel the co-op button is put back to Selected and input is restored, so the
            // screen stays open.
            playCoopButton.buttonState = UIButton.ButtonState.Selected;
            canvasGroup.blocksRaycasts = true;
            controllerPanel.navigationTracker.haltNavigation = false;
        }
    }
}
