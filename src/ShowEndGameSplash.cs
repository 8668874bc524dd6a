/*
 * A PlayMaker action that shows the end-game splash from UIInfo with input switched to the UI
 * state. The panel's callback pops that input state, finishes the action and updates the FSM in
 * the same frame.
 */
using Gardaro;
using HutongGames.PlayMaker;
using ProjectStar;
using Sigtrap.Relays;
using UnityEngine;

[NoteAttribute("[End Game Splash - Display logic based on Gender and number of players]")]
public class ShowEndGameSplash : FsmStateAction
{
    public EndGameSplashUIInfo UIInfo;

    public override void OnEnter()
    {
        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);

        Contexts.sharedInstance.gUI.endGameSplashPanel.value.Show(UIInfo, () =>
        {
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop);
            Finish();
            PlayMakerUtils.UpdateFsmThisFrame(Fsm);
        });
    }
}
