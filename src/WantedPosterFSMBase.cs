/*
 * Base for wanted poster actions: Reset fetches the TavernWantedPosterBehaviour from the FSM's
 * GameObject, and wantedPosterData reads through it, yielding null when none was found.
 */
using HutongGames.PlayMaker;
using UnityEngine;

public abstract class WantedPosterFSMBase : FsmStateAction
{

    public TavernWantedPosterBehaviour wantedPoster;

    public TavernWantedPosterData wantedPosterData => wantedPoster?.wantedPosterData;

    public override void Reset()
    {
        if (Fsm == null || Fsm.GameObject == null)
        {
            return;
        }

        wantedPoster = Fsm.GameObject.GetComponent<TavernWantedPosterBehaviour>();
    }
}
