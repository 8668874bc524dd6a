/*
 * Runs a monster's death animation state as a series of phases taken from the current clip's
 * animation events. On entry it copies each event's function name and normalized time into the
 * fields and freezes movement. Each update it handles at most one new phase once the state's
 * normalized time passes that phase's time, acting on tint, fade-to-white and explosion phases.
 * After the explosion phase it spawns a secondary VFX and a sound at random points inside the
 * hitbox every interval. On exit it destroys the entity itself if the fade was skipped, then
 * clears the movement freeze.
 */
using DG.Tweening;
using UnityEngine;
using Entitas.Unity;
using System;
using ProjectStar;

public class MonsterDieAnimatorStateBehaviour : StateMachineBehaviour
{
    /// <summary>
    /// Index of the last phase handled; updates only look at the index after it, so event 0 (the
    /// phase announcement) never reaches the switch.
    /// </summary>
    private int currentAnimationPhase = 0;
    private int numberOfPhases;
    private AnimationEvent[] events;
    private bool startExplosion = false;
    private float colliderRadius;
    private float halfHeight;

    /// Used by all Deathplosions.
    private string[] phaseNames = new string[8];
    /// <summary>
    /// Event time divided by clip length, so it can be compared with stateInfo.normalizedTime.
    /// </summary>
    private float[] normalizedPhaseTimes = new float[8];

    private Vector3 spritePosition;
    /// <summary>
    /// Full Euler angles of the sprite, used to rotate each random explosion offset so it matches
    /// the sprite's tilt.
    /// </summary>
    private Vector3 zRotate; 
    /// <summary>
    /// Time since the last explosion spawn; set back to zero after each spawn.
    /// </summary>
    float deltaTime;
    float explosionInterval;
    /// <summary>
    /// Set when the fade phase is reached on an infinity entity; OnStateExit then dispatches the
    /// completion event and destroys the entity.
    /// </summary>
    bool deniedFadeToWhite = false;

    /* All deathplosions now follow this sequence for the clips:
     *   1. Announce Phases  2. Die_StartTint  3. Screen_Shake
     *   4. Die_EndTint  5. Start_Explosion  6. Screen_Fade_To_White
     */
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // These flags must be cleared on every entry, because the same behaviour can enter the
        // state again.
        startExplosion = false;
        deniedFadeToWhite = false;

        var e = animator.gameObject.GetEntityLink().entity as GameEntity;
        colliderRadius = e.unitConfig.value.hitboxRadius;
        // Half the height, so the random Y offset stays within ±halfHeight of the sprite centre.
        halfHeight = e.unitConfig.value.hitboxHeight * 0.5f;
        
        // Only the first clip on this layer supplies the events and the length.
        var clipInfo = animator.GetCurrentAnimatorClipInfo(layerIndex)[0];
        var clip = clipInfo.clip;
        if (e.unitConfig.value.overrideBGM || (e.isBossTrait && e.unitConfig.value.enableSlowmoOnDeath))
        {
            e.ReplaceFadeDuration(clip.length);
        }

        events = clip.events;
        numberOfPhases = events.Length;

        for (int i = 0; i < numberOfPhases; i++)
        {
            phaseNames[i] = events[i].functionName;
            // For example, an event at 1.5 s in a 3 s clip gives 0.5.
            normalizedPhaseTimes[i] = events[i].time / clip.length;
        }

        currentAnimationPhase = 0;
        StartDiePhase(e);
    }
    
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var e = animator.gameObject.GetEntityLink().entity as GameEntity;

        int nextState = currentAnimationPhase + 1;
        // The check is strictly greater than the phase time, and only one phase advances per
        // update; if two events fall inside one frame, the second one is handled on the next
        // frame.
        if (nextState < numberOfPhases && stateInfo.normalizedTime > normalizedPhaseTimes[nextState])
        {
            switch(phaseNames[nextState])
            {
                case "Die_StartTint":
                    // An unparsable color skips the tint, but the phase still advances below.
                    if (!ColorUtility.TryParseHtmlString(events[nextState].stringParameter, out Color color))
                        break;
                    // Finds the first Die_EndTint after this event; the tint lasts the time
                    // between the two events, e.g. 0.5 s and 1.25 s gives 0.75 s. With no end
                    // event, no tint is applied.
                    for(int j = nextState; j < events.Length; j++)
                    {
                        if(events[j].functionName == "Die_EndTint")
                        {
                            float duration = events[j].time - events[nextState].time;
                            e.rendererTinter.value.ApplyTint(color, duration, Ease.Linear);
                            break;
                        }
                    }
                    break;

                case "Screen_Fade_To_White":
                    // Only entities whose config removes player control get the fade.
                    var shouldInvoke = e.unitConfig.value.removePlayerControl;
                    if(shouldInvoke)
                    {
                        if(e.isInfinity)
                        {
                            // Infinity entities skip the fade; their destruction happens on state
                            // exit.
                            deniedFadeToWhite = true;
                            break;
                        }
                        else
                        {
                            // Seconds left in the state after this event.
                            float duration = stateInfo.length - events[nextState].time;
                            // The fade runs on a clone, not on the configured instance.
                            var fadeOut = AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.bossDeathFade
                                .Clone<FadeOutAndIn>();
                        
                            // When the fade completes, the callback dispatches the death-complete
                            // event and then marks the entity for destruction.
                            fadeOut.FadeOut(duration, AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.delayBeforeFade, AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.fadeDuration, () =>
                            {
                                if (e.hasOnDeathAnimCompleteEvent) {
                                    e.onDeathAnimCompleteEvent.value.Dispatch();
                                }

                                UnityEntitasHelper.MarkEntityDestroy(e.transform.value.gameObject);
                            });
                            break;
                        }
                    }
                    break;

                case "Start_Explosion":
                    startExplosion = true;
                    if (e.isInfinity)
                    {
                        // Tweens Time.timeScale back to the gameplay value; SetUpdate(true) runs
                        // the tween on unscaled time, so it is not slowed by the very time scale
                        // it changes.
                        DOTween.To(value => Time.timeScale = value, Time.timeScale, GameplayHelper.GetTimeScale(),
                            AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.revertNormalDuration)
                            .SetEase(AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.revertNormalEase)
                            .SetUpdate(true);
                    }
                    if (e.hasMainSprite) {
                        // Uses whichever of the front or back sprite is showing as the explosion
                        // centre.
                        if (e.mainSprite.main.activeSelf) {
                            spritePosition = e.mainSprite.main.transform.position;
                            zRotate = e.mainSprite.main.transform.rotation.eulerAngles;
                        } else {
                            spritePosition = e.mainSprite.main_Back.transform.position;
                            zRotate = e.mainSprite.main_Back.transform.rotation.eulerAngles;
                        }
                        // Without a main sprite, zRotate keeps its previous value.
                    } else {
                        // With no sprite, the entity's own position is the centre.
                        spritePosition = e.transform.value.position;
                    }
                    // Read once here; later config changes do not affect a death already running.
                    explosionInterval = e.unitConfig.value.deathplosionInterval;
                    break;
            }
            // Advances even when the case broke early or the name matched no case.
            currentAnimationPhase = nextState;
        }
        
        if (startExplosion) {
            deltaTime += Time.deltaTime;
            // At most one spawn per frame, and the leftover time is dropped; e.g. a 0.2 s interval
            // at 0.016 s frames spawns roughly every 13 frames.
            if(deltaTime >= explosionInterval) {
                float randomX = UnityEngine.Random.Range(-colliderRadius, colliderRadius);
                float randomY = UnityEngine.Random.Range(-halfHeight, halfHeight);
                
                // The offset lies in a rectangle 2×radius wide and 2×halfHeight tall, rotated to
                // the sprite's angle.
                var vector = new Vector3(randomX, randomY, 0f);
                vector = Quaternion.Euler(zRotate) * vector;

                VFXFactory.CreateVFX(e.unitConfig.value.secondaryDeathplosion.name, spritePosition + vector, Quaternion.identity);
                Contexts.sharedInstance.audio.PlaySound(AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.bossDeath, new Vector3(), float.PositiveInfinity);
                deltaTime = 0f;
            }
        }
        
        // This runs on every update once the state reaches its end, so the flag is set again and
        // the captured dispatch repeats each frame while the state stays active.
        if(stateInfo.normalizedTime >= 1f) {
            e.isAnimationDone = true;

            if(e.isMonsterCaptured) {
                Debug.Log("Deathplosion Called");
                e.transform.value.gameObject.GetComponent<BaseEnemyBehaviour>().onDeathplosionEnd?.Dispatch(e.transform.value.gameObject);
            }
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var e = animator.gameObject.GetEntityLink().entity as GameEntity;
        // Does the destruction that the skipped fade callback would otherwise have done.
        if(deniedFadeToWhite) 
        {
            if (e.hasOnDeathAnimCompleteEvent) {
                e.onDeathAnimCompleteEvent.value.Dispatch();
            }
            UnityEntitasHelper.MarkEntityDestroy(e.transform.value.gameObject);
        }
        ResetAnimationFlags(e);
    }

    private void StartDiePhase(GameEntity e)
    {
        // OR sets only the CannotMove bit and leaves other flags alone.
        e.animationFlags.value |= AnimationFlags.CannotMove;
    }

    private void ResetAnimationFlags(GameEntity e)
    {
        // AND with the complement clears only CannotMove.
        e.animationFlags.value &= ~AnimationFlags.CannotMove;
    }
}
