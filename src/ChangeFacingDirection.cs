/*
 * A PlayMaker action that turns the target unit to facingDirection with a squash-and-stretch
 * punch. A DOTween sequence first runs SetFacingDir, which writes the facing vector and back/right
 * flags on the unit's entity and copies the vector into direction when that component exists. The
 * sequence then plays the punch scale. Without noWait the sequence ends by finishing the state;
 * with noWait the state finishes in OnEnter while the animation plays on.
 */
using DG.Tweening;
using HutongGames.PlayMaker;
using UnityEngine;
using Sigtrap.Relays;

[ActionCategory("Custom - Units")]
public class ChangeFacingDirection : FsmStateAction
{
    public Facing facingDirection = Facing.FRONTLEFT;
    public bool noWait = false;
    public FsmGameObject target;

    public override void OnEnter()
    {
        SetFacingDirWithAnim();

        if (noWait)
        {
            OnComplete();
        }
    }

    private void SetFacingDirWithAnim()
    {
        Transform targetTrans = target.Value.transform;

        var sequence = DOTween.Sequence();

        // Example: at lossy scale (1, 1, 1) the punch offset is (0.3, -0.2, 0), wider and shorter,
        // sized to the unit's world scale.
        Vector3 anticipateScale = new Vector3(0.3f * targetTrans.lossyScale.x, -0.2f * targetTrans.lossyScale.y, 0);

        Tweener tween = targetTrans.DOPunchScale(anticipateScale, 0.25f, 14).SetEase(Ease.OutCubic);

        // The facing changes at the very start of the sequence, before the 0.25 second punch
        // plays.
        sequence.AppendCallback(SetFacingDir);

        sequence.Append(tween);

        if (!noWait)
        {
            sequence.AppendCallback(OnComplete);
        }
    }

    private void OnComplete()
    {
        PlayMakerUtils.UpdateFsmThisFrame(Fsm);
        Finish();
    }

    private void SetFacingDir()
    {
        GameEntity entity = UnityEntitasHelper.GetSpecificEntity<GameEntity>(target.Value);

        entity.facing.value = facingDirection.GetVector(out entity.facing.wasFacingBack, out entity.facing.wasFacingRight);

        if (entity.hasDirection)
        {
            entity.direction.value = entity.facing.value;
        }
    }

    public override string ErrorCheck()
    {
        if (facingDirection == Facing.RANDOM)
        {
            // A non-empty string marks the action as an error in the editor, so RANDOM is rejected
            // here.
            return "Random facing currently not implemented due to requiring (comparatively) expensive calculations.";
        }

        return "";
    }
}
