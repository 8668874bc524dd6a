/*
 * On leaving the equip-change state, stops tweens on the linked entity's equipped weapon sprites
 * and turns them black, but only if it has a sprite tinter.
 */
using UnityEngine;
using DG.Tweening;
using Entitas.Unity;

public class PlayerChangeEquipAnimatorStateBehaviour : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (UnityEntitasHelper.GetSpecificEntity(animator.gameObject, out GameEntity entity) && entity.hasRendererTinter)
        {
            if (entity.rendererTinter.value is SpriteRendererTinter spriteTinter)
            {
                foreach (SpriteRenderer equippedSr in spriteTinter.equippedWeaponRenderers)
                {
                    // Killed first so a running color tween cannot overwrite the black set on the
                    // next line.
                    equippedSr.DOKill();
                    equippedSr.color = Color.black;
                }
            }
        }
    }
}
