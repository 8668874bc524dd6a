/*
 * Extends the attack state behaviour for dash attacks. Rolling is blocked from state entry until
 * the recovery phase begins. The charge distance is taken from the weapon swing config for the
 * current swing before the base charge runs. On exit the state clears the roll block and the
 * charge-attack marker, and drops any position tween and the dash attack counter.
 */
using UnityEngine;
using Entitas;
using Entitas.Unity;

public class PlayerDashAttackAnimatorStateBehaviour : PlayerAttackAnimatorStateBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex);

        GameEntity entity = UnityEntitasHelper.GetSpecificEntity<GameEntity>(animator.gameObject);

        entity.animationFlags.value |= AnimationFlags.CannotRoll;
    }

    protected override void StartAttackRecoveryPhase(GameEntity e)
    {
        base.StartAttackRecoveryPhase(e);

        // Rolling is allowed again once the weapon is in recovery
        e.animationFlags.value &= ~AnimationFlags.CannotRoll;
    }

    protected override void DoAttackCharge(GameEntity e, AnimatorStateInfo stateInfo)
    {
        WeaponAttacks.SwingConfig swingConfig = ConfigHelper.GetWeaponSwingConfig(e, GetWeaponSwingCode(stateInfo));
        // Assigned before the base call, so the base runs with the field already holding this
        // swing's distance.
        chargeDistance = swingConfig.charge.distance;

        base.DoAttackCharge(e, stateInfo);
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateExit(animator, stateInfo, layerIndex);

        GameEntity entity = animator.gameObject.GetEntityLink().entity as GameEntity;

        // Cleared again here in case the state exits without reaching the recovery override.
        entity.animationFlags.value &= ~AnimationFlags.CannotRoll;
        entity.isChargeAttacking = false;

        if (entity.hasPositionTween)
        {
            entity.RemovePositionTween();
        }

        // Refreshing the dash attack count. This is done in case there are multiple instances of this behaviour in a sequence
        if (entity.hasDashAttackCounter)
        {
            entity.RemoveDashAttackCounter();
        }
    }
}
