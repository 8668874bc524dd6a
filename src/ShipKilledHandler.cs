/*
 * Reacts when Killed is added to a ship and plays its destruction effects. An enemy ship takes its
 * deathplosion and particles from its unit config, and a player's ship takes them from the game
 * config. Completion of the main explosion can dispatch the entity's OnDeathAnimCompleteEvent
 * relay. A player ship also turns on its own killed particles.
 */
using UnityEngine;
using System.Collections.Generic;
using Entitas;
using DG.Tweening;
using ProjectStar;
using Sigtrap.Relays;

public class ShipKilledHandler : ReactiveSystem<GameEntity>
{
    public ShipKilledHandler(Contexts contexts) : base(contexts.game)
    {

    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (GameEntity e in entities)
        {
            GameEntity deadPlayer = e;
            // The collector gathers entities when Killed is added, so the flag is checked again in
            // case it was cleared before this system ran.
            if (deadPlayer.isKilled)
            {
                if (deadPlayer.isShip)
                {
                    var primaryDeathplosion = deadPlayer.isEnemy ?
                        deadPlayer.unitConfig.value.primaryDeathplosion :
                        AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipPrimaryDeathplosion;

                    var secondaryDeathParticles = deadPlayer.isEnemy ?
                        deadPlayer.unitConfig.value.deathParticles :
                        AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipDeathParticles;

                    if (deadPlayer.isEnemy)
                    {
                        deadPlayer.animator.value.SetBool(AnimatorHash.DieState, true);
                    }

                    // The secondary particles are taken from the GameObjectManager by prefab name
                    // and moved to the ship's position.
                    Gardaro.SingletonMonoBehaviour<GameObjectManager>
                        .Instance.Spawn(secondaryDeathParticles.name)
                        .transform.position = deadPlayer.transform.value.position;

                    // Uses Unity object truthiness: a missing or destroyed primary asset falls
                    // back to a generic deathplosion that has no completion callback.
                    if (primaryDeathplosion)
                    {
                        var deathplosionVFX = VFXFactory.CreateVFX(primaryDeathplosion.name, deadPlayer.transform.value.position);
                        // Player ships always get the callback; enemies only get it when their
                        // config does not set removePlayerControl. AddOnce makes it fire a single
                        // time.
                        if (!deadPlayer.isEnemy || !deadPlayer.unitConfig.value.removePlayerControl)
                        deathplosionVFX.GetComponent<VFXBehaviour>()
                            .onCompleteCallbacks.AddOnce(
                                () =>
                                {
                                    // The event is checked when the effect completes, not when the
                                    // callback is attached, so it only dispatches if the component
                                    // exists at that moment.
                                    if (deadPlayer.hasOnDeathAnimCompleteEvent)
                                    {
                                        deadPlayer.onDeathAnimCompleteEvent.value.Dispatch();
                                    }
                                });
                    }
                    else
                    {
                        VFXFactory.CreateVFX("VFX_deathplosion", deadPlayer.transform.value.position);
                    }

                    if (deadPlayer.isPlayerShip)
                    {
                        PlayerShipBehaviour shipBehaviour = deadPlayer.transform.value.GetComponent<PlayerShipBehaviour>();
                        if (shipBehaviour)
                        {
                            shipBehaviour.killedParticles.gameObject.SetActive(true);
                            shipBehaviour.killedParticles.Play();
                        }
                    }
                }
                else
                {
                    deadPlayer.animator.value.Play(AnimatorHash.DieState);
                }
            }
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        // Only ships pass the filter, so the killed entities this system handles are ships.
        return entity.isShip;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.Killed);
    }
}
