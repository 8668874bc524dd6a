/*
 * Turns pending attack commands of characters in a ship into a cannon shot from their ship. The
 * group is copied into a buffer first, so removing commands during the loop does not change the
 * collection being iterated. With the PurreMagic flag, commands from characters outside a ship are
 * removed outright; without it they are left untouched.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Entitas;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Convert Attack commands into a single command at hand.
/// </summary>
public class ProcessAttackCommand : IExecuteSystem
{
    private GameContext game;
    private IGroup<GameEntity> entities;
    private List<GameEntity> buffer;
    

    public ProcessAttackCommand(Contexts contexts)
    {
        game = contexts.game;
        entities = game.GetGroup(GameMatcher.AllOf(
            GameMatcher.AttackCommand
            ));
        buffer = new List<GameEntity>(8);
    }

    public void Execute()
    {
        entities.GetEntities(buffer);
        foreach (GameEntity entity in buffer)
        {
            // Intercept attack commands not in ship.
            if (GameplayHelper.HasMewGameFlag(MewGameFlags.PurreMagic))
            {
                if (!entity.isInShip)
                {
                    entity.RemoveAttackCommand();
                    continue;       
                }
            }
            
            // Only process ship attacks
            if (entity.isInShip)
            {
                if (!entity.hasShipReference)
                {
                    continue;
                }

                GameEntity shipEntity = entity.shipReference.entity;
                ShipCannonAttackConfig config = shipEntity.shipCannonAttackConfig.value;
                if (shipEntity.hasAnimationFlags && shipEntity.animationFlags.value.HasFlag(AnimationFlags.CannotAttack))
                {
                    // A ship that cannot attack ends the whole Execute, so later commands in the
                    // buffer wait until the next frame.
                    return;
                }
                
                // The shot is ready only once the cooldown has gone below zero; after firing it is
                // reset to the cached value.
                if (shipEntity.cannonCooldown.regular >= 0)
                {
                    continue;
                }

                // Do the projectile spawn @ cannon animation event
                AttackEventInfo attackEventInfo = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<AttackEventInfo>();
                attackEventInfo.Init(shipEntity);
                attackEventInfo.attackInfo.sourceStats = shipEntity.combatAgent.value.stats;
                attackEventInfo.attackInfo.modifiers.Copy(shipEntity.combatAgent.value.modifiers);
                attackEventInfo.attackInfo.manaGainOnHit = AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipConfig.defaultCannonAttackAmmoGain;

                config.CastSpell(shipEntity, attackEventInfo);
                
                shipEntity.cannonCooldown.regular = shipEntity.cannonCooldown.regularCache;
                // The command is only flagged processed, not removed, so it stays in the group.
                entity.attackCommand.processed = true;

                // The event info goes back to the pool right after CastSpell, so the spell must
                // not keep a reference to it.
                AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool(attackEventInfo);
            }
        }
    }
}
