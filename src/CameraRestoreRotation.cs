/*
 * PlayMaker action that tweens the camera rotation stack back to empty. Finish is passed as the
 * tween's callback, or called immediately when noWait is set.
 */
using DG.Tweening;
using HutongGames.PlayMaker;

[ActionCategory("Custom - Camera")]
public class CameraRestoreRotation : FsmStateAction
{
    public Ease ease = Ease.InOutQuad;
    public float duration;
    public bool noWait;

    public override void OnEnter()
    {
        System.Action onComplete = null;
        if (!noWait)
        {
            onComplete = Finish;
        }

        Contexts.sharedInstance.view.cameraStacks.rotationStack.Clear(duration, ease, false, onComplete);

        if (noWait)
        {
            Finish();
        }
    }
}
