/*
 * Drives a ship's death animation state. On entry it copies the clip's animation events into
 * parallel arrays of names and normalized times. Each frame it then shrinks the foam object toward
 * zero scale and fires the next phase once playback passes that phase's time. A white-screen phase
 * starts a fade whose completion dispatches the death event and destroys the entity. An explosion
 * phase starts spawning secondary explosions at random points around the hitbox, one per interval.
 * The entity is flagged animation-done when normalized time reaches one.
 */
using UnityEngine;
using Gardaro;
using ProjectStar;
using Entitas.Unity;

public class ShipDieAnimatorStateBehaviour : StateMachineBehaviour
{
    /// <summary>
    /// Parallel arrays indexed by phase, sized for up to 30 clip events.
    /// </summary>
    private string[] phaseNames = new string[30];
    private float[] normalizedPhaseTimes = new float[30];

    private Vector3  originalScale;
    /// <summary>
    /// Index of the next phase to fire. Phases fire in clip-event order.
    /// </summary>
    private int currentAnimationPhase = 0;
    private int numberOfPhases = 0;
    private AnimationEvent[] events;
    private bool startExplosion = false;
    private float colliderRadius;
    private float halfHeight;
    private Vector3 spritePosition;
    /// <summary>
    /// Rotation of 120 degrees about Z applied to every random explosion offset before it is added
    /// to the sprite position.
    /// </summary>
    private Vector3 zRotate = new Vector3(0, 0, 120);
    /// <summary>
    /// Frame time accumulated since the last explosion.
    /// </summary>
    private float deltaTime;
    private float explosionInterval;

    // Called by the animator when it starts to play the state.
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var entity = animator.gameObject.GetEntityLink().entity as GameEntity;
        var clip = animator.GetCurrentAnimatorClipInfo(layerIndex)[0].clip;
        var unitConfig = entity.unitConfig.value;

        colliderRadius = unitConfig.hitboxRadius;
        halfHeight = unitConfig.hitboxHeight * 0.5f;

        if (entity.isEnemy)
        {
            if (unitConfig.overrideBGM || (entity.isBossTrait && unitConfig.enableSlowmoOnDeath))
            {
                // Enemies that override the music, and bosses with slow motion on death, get a
                // fade duration equal to the whole clip length.
                entity.ReplaceFadeDuration(clip.length);
            }
        }
        
        events = clip.events;
        numberOfPhases = events.Length;


        Debug.Log("phases " + numberOfPhases);

        for (var i = 0; i < numberOfPhases; i++)
        {
            phaseNames[i] = events[i].functionName;
            // Normalized so it compares directly with stateInfo.normalizedTime. For example, an
            // event at 1.5 s in a 3 s clip fires once normalized time exceeds 0.5.
            normalizedPhaseTimes[i] = events[i].time / clip.length;
        }

        currentAnimationPhase = 0;
        // Captured once, so each frame's shrink is computed from the starting scale rather than
        // compounding.
        originalScale = entity.foam.value.transform.localScale;
    }

    // Called by the animator every frame, so that logic can be handled here.
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var entity = animator.gameObject.GetEntityLink().entity as GameEntity;
        // Linear shrink: scale = original × (1 − normalizedTime). Half way through, the foam is at
        // half size.
        entity.foam.value.transform.localScale = originalScale - (originalScale * stateInfo.normalizedTime);

        // Only one phase is checked per frame, so two events that fall close together fire on
        // consecutive frames.
        if (currentAnimationPhase < numberOfPhases && stateInfo.normalizedTime > normalizedPhaseTimes[currentAnimationPhase])
        {
            switch (phaseNames[currentAnimationPhase])
            {
                case "Screen_Fade_To_White" :
                    if (entity.unitConfig.value.removePlayerControl)
                    {
                        // Time left in the state after the event. For example, a 4 s state with
                        // the event at 3 s gives a 1 s fade.
                        var fadeTime = stateInfo.length - events[currentAnimationPhase].time;
                        AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.bossDeathFade.Clone().FadeOut(fadeTime, 
                            AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.delayBeforeFade, 
                            AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.fadeDuration,
                            () =>
                            {
                                // Runs when the fade finishes. Death listeners are notified first,
                                // then the entity's object is marked for destruction.
                                if (entity.hasOnDeathAnimCompleteEvent) entity.onDeathAnimCompleteEvent.value.Dispatch();
                                entity.transform.value.gameObject.MarkEntityDestroy();
                            });
                    }
                    break;
                case "Start_Explosion":
                    Debug.Log("event start explosion");
                    startExplosion = true;
                    // Explosions centre on the position captured here, not on where the ship moves
                    // afterwards.
                    spritePosition = entity.transform.value.position;
                    explosionInterval = entity.unitConfig.value.deathplosionInterval;
                    break;
            }
            currentAnimationPhase++;
        }

        if(startExplosion)
        {
            deltaTime += Time.deltaTime;
            // When the interval has elapsed, one explosion spawns and the accumulator resets. An
            // interval of 0.25 s gives about four explosions per second.
            if(deltaTime >= explosionInterval)
            {
                // The offset stays within the hitbox: ±radius horizontally and ±half height
                // vertically.
                var randomX = Random.Range(-colliderRadius, colliderRadius);
                var randomY = Random.Range(-halfHeight, halfHeight);
                
                var randomPosition = new Vector3(randomX, randomY, 0);
                randomPosition = Quaternion.Euler(zRotate) * randomPosition;
                // Without a secondary explosion asset the timer still runs, but nothing spawns and
                // no sound plays.
                if (entity.unitConfig.value.secondaryDeathplosion != null)
                {
                    VFXFactory.CreateVFX(entity.unitConfig.value.secondaryDeathplosion.name, spritePosition+randomPosition, Quaternion.identity);
                    Contexts.sharedInstance.audio.PlaySound(AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.bossDeath);
                }
                deltaTime = 0;
            }
        }

        // Set on every frame at or past the end of the clip.
        if (stateInfo.normalizedTime >= 1.0f) entity.isAnimationDone = true;
    }

    // We don't used this one, but it's implemented for completeness.
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {}

    void StartDiePhase(GameEntity e)
    {
        // Sets the CannotMove bit and leaves the other flags untouched.
        e.animationFlags.value |= AnimationFlags.CannotMove;
    }

    void ResetAnimationFlags(GameEntity e)
    {
        // Clears only the CannotMove bit.
        e.animationFlags.value &= ~AnimationFlags.CannotMove;
    }
}
