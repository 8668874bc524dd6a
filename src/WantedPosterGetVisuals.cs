/*
 * Stores the poster's visuals container GameObject in an FSM variable and finishes.
 */
using HutongGames.PlayMaker;

[ActionCategory("Custom - Wanted Posters")]
public class WantedPosterGetVisuals : WantedPosterFSMBase
{
    [UIHint(UIHint.Variable)]
    public FsmGameObject storeResult;

    public override void OnEnter()
    {
        GetVisuals();

        Finish();
    }

    private void GetVisuals()
    {
        storeResult.Value = wantedPoster.visualsContainer;
    }
}
