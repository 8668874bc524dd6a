/*
 * Expires entities that carry both a lifetime and a target GameObject, and only does so while
 * input is in the World state. Each frame, unexpired entities add frame time to elapsed. Once
 * elapsed reaches the value, any Timer is removed. If the target is then outside a camera-centred
 * radius, its sprites fade out in a DOTween sequence tagged with the object's instance id, and the
 * object is despawned at the end. Entities whose target is gone or inactive are only marked
 * destroyed. RestoreLifetimeExpireFlicker uses the same id to cancel a fade from outside.
 */
using UnityEngine;
using System.Collections;
using Entitas;
using DG.Tweening;
using System.Collections.Generic;
using ProjectStar;

public class LifetimeExpireHandler : IExecuteSystem {

    IGroup<GameEntity> entities;

    IGroup<WorldEntity> despawnSceneEntities;
    
    public LifetimeExpireHandler(Contexts contexts) {
        entities = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Lifetime, GameMatcher.LifetimeTarget));
        despawnSceneEntities = contexts.world.GetGroup(WorldMatcher.DespawnSceneCommand);
    }

    public void Execute() {
        if (Contexts.sharedInstance.input.GetCurrentInputState() != InputState.World) return;

        foreach(GameEntity entity in entities) {
            if (!entity.isDestroyed) {
                
                GameObject targetGO = entity.lifetimeTarget.value;

                // null check.
                if (targetGO == null || targetGO.activeInHierarchy == false) {
                    entity.isDestroyed = true;
                    continue;
                }

                // Expired targets still inside the camera radius stay in place, and the check
                // repeats every frame until they leave it.
                if (entity.lifetime.elapsed >= entity.lifetime.value) {

                    if (entity.hasTimer) {
                        entity.RemoveTimer();
                    }

                    // Distantly located && targetObj is not null.
                    if ((targetGO != null && targetGO.activeInHierarchy) && !LocalityCheck(targetGO)) {
                        FadeOutDestroy(targetGO);
                        // Marked destroyed as soon as the fade starts, so later frames skip the
                        // entity. The sequence callback marks any entity still linked to the
                        // target again.
                        entity.isDestroyed = true;
                    }

                }
                else {
                    entity.lifetime.elapsed += Time.deltaTime;
                }

            }
        }
    }

    bool LocalityCheck(GameObject targetGO) {
        Vector3 camPos = CameraHelper.GetCamLookAtTargetPos();
        Vector3 lootPos = targetGO.transform.position;

        // Distance is measured on the ground plane, x and z only, and squares are compared. For
        // example, offset (3, 4) with radius 5 gives 25 < 25, which is false, so the target counts
        // as distant.
        Vector2 diff = new Vector2(lootPos.x - camPos.x, lootPos.z - camPos.z);
        float sqrMag = diff.x * diff.x + diff.y * diff.y;

        float radius = CameraHelper.GetCameraLootExpireCullingRadius();

        return sqrMag < radius * radius;
    }

    void FadeOutDestroy(GameObject targetGO) {
        int id = targetGO.GetInstanceID();
        if (DOTween.IsTweening(id, false)) return; // Do not allow multiple fade outs.

        IEnumerable<SpriteRenderer> spriteRenderers;
        float fadeDuration = 0.3f;
        ILifetimeExpireFlickerTarget flickerTarget;
        // Targets implementing ILifetimeExpireFlickerTarget choose which sprites fade. Other
        // targets fade every SpriteRenderer in their children.
        if (targetGO.TryGetComponent<ILifetimeExpireFlickerTarget>(out flickerTarget)) {
            spriteRenderers = flickerTarget.GetFlickerVisualTargets();
        }
        else {
            spriteRenderers = targetGO.GetComponentsInChildren<SpriteRenderer>();
        }

        Sequence mySequence = DOTween.Sequence();
        id = targetGO.GetInstanceID();

        // Kills any other tween using this id, without completing it, before the new sequence
        // takes the id.
        DOTween.Kill(id, complete: false);
        mySequence.SetId(id);

        foreach (SpriteRenderer sr in spriteRenderers) {
            // Join runs all fades in parallel, so the whole fade lasts 0.3 seconds before the
            // appended despawn callback runs.
            mySequence.Join(sr.DOFade(0f, fadeDuration));
        }

        mySequence.AppendCallback(() => {
            var entity = Contexts.sharedInstance.game.GetEntityWithLifetimeTarget(targetGO);

            if (entity != null) entity.isDestroyed = true;

            GameObjectManager.Instance.DespawnNonEntity(targetGO);
        });
    }

    /// <summary>
    /// Cancels a pending fade for this object by the same instance id FadeOutDestroy used. It then
    /// marks the object's lifetime entity destroyed and lets a flicker target restore its visuals.
    /// </summary>
    public static void RestoreLifetimeExpireFlicker(GameObject gameObject) {
        DOTween.Kill(gameObject.GetInstanceID(), complete: false);

        // Set Destroyed to true as it will remove the limitedLifetime component.
        var entity = Contexts.sharedInstance.game.GetEntityWithLifetimeTarget(gameObject);
        if (entity != null) entity.isDestroyed = true;

        ILifetimeExpireFlickerTarget flickerTarget;
        if (gameObject != null && gameObject.TryGetComponent<ILifetimeExpireFlickerTarget>(out flickerTarget)) {
            flickerTarget.RestoreFlicker();
        }
    }
}
