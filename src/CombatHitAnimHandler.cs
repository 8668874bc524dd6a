/*
 * Plays hit reactions for each frame's combat log entities that have a target, and picks the
 * reaction by what the target is. A killed target gets the die animation. For a target with a
 * player id this is a trigger; for others, the die state plays from its start. Either way this
 * happens only when the animator's base layer has that state. Living player characters and
 * monsters flinch into a hit state unless flags block it. A monster that cannot flinch may shake
 * its graphic instead, and a ship with an animator gets a damage trigger. The branches are checked
 * in order, so a killed target never also flinches.
 */
using System;
using DG.Tweening;
using Entitas;
using UnityEngine;

public class CombatHitAnimHandler : IExecuteSystem
{
    private CombatContext context;
    private IGroup<CombatEntity> entities;

    public CombatHitAnimHandler(Contexts contexts)
    {
        context = contexts.combat;
        entities = context.GetGroup(
            CombatMatcher.AllOf(CombatMatcher.CombatLog,
                CombatMatcher.Target));
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            var target = e.target.value;
            var combatLog = e.combatLog.value;
            if (target.isKilled)
            {
                if (target.hasPlayerId)
                {
                    if (target.animator.value.HasState(0, AnimatorHash.DieState))
                        target.animator.value.SetTrigger(AnimatorHash.DieTrigger);
                }
                else
                {
                    if (target.animator.value.HasState(0, AnimatorHash.DieState))
                        target.animator.value.Play(AnimatorHash.DieState, 0, 0);
                }
            }
            else if (target.isPlayerCharacter)
            {
                // Heals, shield hits and NO_FLINCH events never flinch a player character, and
                // neither does a target whose animation flags say it cannot flinch.
                if (combatLog.combatEventInfo.attackInfo.eventType != CombatEventType.HEAL
                    && !target.animationFlags.value.HasFlag(AnimationFlags.CannotFlinch)
                    && !combatLog.combatEventInfo.attackInfo.eventFlags.HasFlag(CombatEventFlags.HIT_SHIELD)
                    && !combatLog.combatEventInfo.attackInfo.eventFlags.HasFlag(CombatEventFlags.NO_FLINCH))
                {
                    // A character in water uses a separate hit state. Both states play on layer 0
                    // from normalized time 0, so a repeated hit restarts the animation.
                    if (target.isinWater)
                    {
                        target.animator.value.Play(AnimatorHash.HitInWater, 0, 0);
                    }
                    else
                    {
                        target.animator.value.Play(AnimatorHash.HitState, 0, 0);
                    }
                }
            }
            else if (target.isMonster)
            {
                if (!target.animationFlags.value.HasFlag(AnimationFlags.CannotFlinch)
                    && !combatLog.combatEventInfo.attackInfo.eventFlags.HasFlag(CombatEventFlags.NO_FLINCH)
                    && !target.monsterTrait.traits.HasFlag(MonsterTraitsTypes.NOFLINCH))
                {
                    // For a non-NPC monster hit by a light attack, or one with the boss trait, the
                    // hit animation is skipped when MonsterAttackHelper.CanAttack returns true for
                    // its AI entity.
                    if (!target.isNPC && (combatLog.combatEventInfo.attackInfo.eventFlags.HasFlag(CombatEventFlags.LIGHT_ATTACK) || target.isBossTrait))
                    {
                        var monsterEntity = Contexts.sharedInstance.aI.GetEntityWithGameEntity(target);
                        if (MonsterAttackHelper.CanAttack(monsterEntity, target, true))
                        {
                            continue;
                        }
                        // Random.Range with int arguments excludes the upper bound, so it returns
                        // 0 or 1 and each hit state has an even chance.
                        int hitType = UnityEngine.Random.Range(0, 2) == 0 ? AnimatorHash.Hit_1 : AnimatorHash.Hit_2;
                        target.animator.value.Play(hitType, 0, 0);
                        target.animationFlags.value &= ~AnimationFlags.CannotFlinch;
                        continue;
                    }
                    int state = UnityEngine.Random.Range(0, 2) == 0 ? AnimatorHash.Hit_1 : AnimatorHash.Hit_2;
                    target.animator.value.Play(state, 0, 0);
                    target.animationFlags.value &= ~AnimationFlags.CannotFlinch;
                }
                else if (!target.monsterTrait.traits.HasFlag(MonsterTraitsTypes.NOSHAKE)
                && (combatLog.combatEventInfo.attackInfo.eventFlags.HasFlag(CombatEventFlags.NO_FLINCH)
                    || target.monsterTrait.traits.HasFlag(MonsterTraitsTypes.NOFLINCH))
                && !target.animationFlags.value.HasFlag(AnimationFlags.CannotFlinch))
                {
                    // The shake path is reached when the monster has no NOSHAKE trait and is not
                    // flagged CannotFlinch, and flinching was blocked by the event's NO_FLINCH
                    // flag or the NOFLINCH trait.
                    var player = AddressableSingletonScriptableObject<GameConfig>.Instance.player;
                    var graphicObj = target.animator.value.transform;
                    // Completing any running tween with this transform's instance id first keeps
                    // shakes from piling up. The new tween takes the same id, so the next hit can
                    // complete it in turn.
                    DG.Tweening.DOTween.Complete(graphicObj.GetInstanceID(), false);
                    graphicObj.DOShakePosition(player.hitShakeDuration,
                        player.hitShakeStrength, player.hitShakeVibrato, player.hitShakeRandomness,
                        false, true).SetId(graphicObj.GetInstanceID()).OnComplete(() =>
                    {
                        // The shake moves the animator transform's local position, so it is
                        // snapped back to the parent's origin when the shake ends.
                        graphicObj.localPosition = Vector3.zero;
                    });
                }
            }
            else if (target.isShip)
            {
                // Ships without an animator get no hit reaction.
                if (target.hasAnimator)
                {
                    target.animator.value.SetTrigger(AnimatorHash.IsTakingDamage);
                }
            }
        }
    }
}
