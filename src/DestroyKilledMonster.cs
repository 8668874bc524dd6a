/*
 * Acts on entities that gain both Killed and AnimationDone. For each one, the animator is disabled
 * and after-death loot is dropped. Enemies add to the defeat counter and may grant a key. Captured
 * monsters are hidden and destroyed at once. Other monsters spawn a death VFX whose completion
 * destroys the GameObject. Units whose config removes player control may first run a short camera
 * move flagged as a cutscene. Every non-monster is handled as an enemy ship and destroyed at once,
 * unless its config removes player control.
 */
using Entitas;
using UnityEngine;

using DG.Tweening;
using Sigtrap.Relays;
using ProjectStar;
using Cinemachine;
using Gardaro;

using System.Collections.Generic;


/// <summary>
/// Handles units both Killed and AnimationDone: drops after-death-animation loot, counts enemy defeats, then removes
/// monsters or enemy ships with effects.
/// </summary>
public class DestroyKilledMonster : ReactiveSystem<GameEntity>
{
    public DestroyKilledMonster(Contexts contexts) : base(contexts.game) { }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var entity in entities)
        {
            entity.animator.value.enabled = false;

            UnitConfig unitConfig = entity.unitConfig.value;
            // Only tables that drop after the death animation drop here.
            if(unitConfig.lootTable != null && unitConfig.lootTable.lootDropType == LootTable.LootDropType.AFTER_DEATH_ANIM)
            {
                Contexts.sharedInstance.game.CreateLootDropEvent(entity.transform.value.position, unitConfig.lootTable, entity.unitLevel.value);
            }

            if(entity.isEnemy)
            {
                // Counted for every enemy, whether monster or ship, before the branches below.
                SaveGameManager.Instance.currSaveSlot.achievementTracker[AchievementCondition.DEFEAT_ENEMIES]++;
                // Units missing from the enemy database dictionary grant no key but still count
                // toward the defeat total.
                if(AddressableSingletonScriptableObject<EnemyDatabase>.Instance.enemyDefeatedKeyDict.TryGetValue(unitConfig, out KeyData enemyKey))
                {
                    SaveGameKeyData.currSaveFileInstance.AddKey(enemyKey);
                }
            }

            if (entity.isMonster)
            {
                // Captured monsters skip the death VFX and are moved off camera, hidden and marked
                // for destruction in this frame.
                if (entity.isMonsterCaptured)
                {
                    AudioContextExtensions.PlaySound(Contexts.sharedInstance.audio, AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.monsterDeath);
                    entity.transform.value.position = SingletonMonoBehaviour<GameObjectManager>.Instance.offCameraPos;
                    entity.artPrefabReference.value.Reset();
                    entity.transform.value.gameObject.SetActive(false);
                    UnityEntitasHelper.MarkEntityDestroy(entity.transform.value.gameObject);
                }
                else
                {
                    // The VFX is created before the entity is moved off camera, so it spawns at
                    // the position where the unit died.
                    GameObject vfx = VFXFactory.CreateVFX(entity.unitConfig.value.primaryDeathplosion.name, entity.transform.value.position, Quaternion.identity);
                    AudioContextExtensions.PlaySound(Contexts.sharedInstance.audio, AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.monsterDeath);
                    entity.navMeshAgent.value.enabled = false;
                    entity.transform.value.position = SingletonMonoBehaviour<GameObjectManager>.Instance.offCameraPos;
                    entity.artPrefabReference.value.Reset();
                    VFXBehaviour vfxBehaviour = vfx.GetComponent<VFXBehaviour>();
                    // The GameObject is captured now because the callbacks below run later, when
                    // the VFX finishes.
                    GameObject tempGo = entity.transform.value.gameObject;

                    if (!entity.unitConfig.value.removePlayerControl)
                    {
                        // Infinity bosses that keep player control tween Time.timeScale back to
                        // GetTimeScale(); SetUpdate(true) makes the tween run on unscaled time, so
                        // it still advances while the scale is low.
                        if (entity.isInfinity && entity.isBossTrait)
                        {
                            DOTween.To(value => Time.timeScale = value, Time.timeScale, GameplayHelper.GetTimeScale(), AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.revertNormalDuration).SetEase(AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.revertNormalEase).SetUpdate(true);
                        }

                        vfxBehaviour.onCompleteCallbacks.AddOnce(() =>
                        {
                            if(entity.hasOnDeathAnimCompleteEvent)
                            {
                                entity.onDeathAnimCompleteEvent.value.Dispatch();
                            }

                            UnityEntitasHelper.MarkEntityDestroy(tempGo);
                        }, autoRemoveKey: false);
                    }
                    else
                    {
                        if (entity.unitConfig.value.secondaryDeathplosion == null)
                        {
                            // There's no cutscene for it. 
                            // Simply stop the time scale and use the normal camera
                            // Then inject a call back

                            Relay callback = null;
                            // The death event relay is captured into a local so that runCutScene
                            // and the Infinity branch can dispatch it later.
                            if (entity.hasOnDeathAnimCompleteEvent)
                            {
                                callback = entity.onDeathAnimCompleteEvent.value;
                            }

                            // Kept as a delegate because only non-Infinity units run it, after the
                            // VFX completes; Infinity units dispatch the callback at once and
                            // never move the camera.
                            System.Action runCutScene = () =>
                            {
                                CameraRootBehaviour camRoot = Contexts.sharedInstance.view.cameraRoot.value;
                                CinemachineVirtualCamera vcam = camRoot.virtualCam;

                                // Time to prepare cutscene.
                                SceneZoneVisualsData nextZoneConfig = Contexts.sharedInstance.world.currentSceneZoneVisual.data;

                                // The camera's current follow offset is added to the target group
                                // position to give the point the virtual camera glides to over
                                // fadeDuration.
                                Vector3 liftedVec = vcam.GetCinemachineComponent<CinemachineTransposer>().m_FollowOffset;
                                Contexts.sharedInstance.view.cameraStacks.fovStack.Clear(duration: AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.fadeDuration);

                                // Start Cinemachine cutscene
                                Contexts.sharedInstance.game.isInCutscene = true;
                                // Player 0's GameObject is recorded as the cutscene owner while
                                // isInCutscene is set; both are cleared in the move tween's
                                // OnComplete.
                                Contexts.sharedInstance.game.cutsceneOwner.value = Contexts.sharedInstance.game.GetEntityWithPlayerId(0).transform.value.gameObject;

                                Tweener moveTween = vcam.transform.DOMove(camRoot.targetGroup.transform.position + liftedVec, AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.fadeDuration).SetEase(Ease.InOutQuad);

                                if (callback != null)
                                {
                                    // The death callback fires as the camera starts moving, not
                                    // when it arrives.
                                    callback.Dispatch();
                                }

                                moveTween.OnComplete(() =>
                                {
                                    // Pins the vcam state at the pose where the tween ended before
                                    // it follows the target group again.
                                    vcam.ForceCameraPosition(vcam.transform.position, vcam.transform.rotation);
                                    vcam.m_Follow = camRoot.targetGroup.transform;
                                    // Clearing isInCutscene removes the InCutscene flag, which
                                    // CutSceneDeactiveHandler reacts to by ending fast forward,
                                    // hiding the player prompt and unblocking fast forward.
                                    Contexts.sharedInstance.game.isInCutscene = false;
                                    Contexts.sharedInstance.game.cutsceneOwner.value = null;

                                    // Frame delay for system deletion of cutscene entities to finish so cutscene
                                    // effects would not accidentally deal damage again during lock
                                    DOTween.Sequence().AppendInterval(Constants.EPSILON).AppendCallback(() =>
                                    {
                                        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.UI);
                                    });
                                });
                            };

                            if (!entity.isInfinity)
                            {
                                // Non-Infinity units start the camera move only once the death VFX
                                // has completed.
                                vfxBehaviour.onCompleteCallbacks.AddOnce(runCutScene, autoRemoveKey: false);
                            }
                            else
                            {
                                if(entity.isBossTrait)
                                {
                                    DOTween.To(value => Time.timeScale = value, Time.timeScale, GameplayHelper.GetTimeScale(), AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.revertNormalDuration).SetEase(AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.revertNormalEase).SetUpdate(true);
                                }

                                if(callback != null)
                                {
                                    callback.Dispatch();
                                }
                            }

                            // In every path of this branch, the GameObject is marked destroyed
                            // when the VFX finishes.
                            vfxBehaviour.onCompleteCallbacks.AddOnce(() =>
                            {
                                UnityEntitasHelper.MarkEntityDestroy(tempGo);
                            }, autoRemoveKey: false);
                        }
                    }
                }
            }
            else
            {
                // Any non-monster is handled as an enemy ship here, so it must carry an
                // EnemyShipBehaviour component.
                EnemyShipBehaviour enemyShipBehaviour = entity.enemyShipBehaviour.value;
                entity.animator.value.SetBool(AnimatorHash.DieState, false);
                entity.artPrefabReference.value.Reset();

                // Ships whose config removes player control are left in place here; only other
                // ships dispatch their death event and are destroyed.
                if(!entity.unitConfig.value.removePlayerControl)
                {
                    if(entity.hasOnDeathAnimCompleteEvent)
                    {
                        entity.onDeathAnimCompleteEvent.value.Dispatch();
                    }

                    UnityEntitasHelper.MarkEntityDestroy(enemyShipBehaviour.gameObject);
                }
            }
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        // Rechecks both flags because either one may have been removed between the moment the
        // entity was collected and this run.
        return entity.isKilled && entity.isAnimationDone;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Killed, GameMatcher.AnimationDone));
    }
}
