/*
 * Drives the tower's environment animation, tweening wall scroll speed, particle gravity, looping
 * machinery clips, the entrance glow and a lift sound toward a start, reversed or stopped state.
 * Every environment tween shares one DOTween id, so StartAnimations, PlayAnimsReversed and
 * StopAnims each kill what the previous call left running and then retarget from the current
 * values. Update reads currScrollSpeed each frame to offset the wall shader and slide chain
 * segments, and refreshes the timer text from the game context unless a smooth timer tween is
 * writing it. OnEnable links a new game entity to this object, and its id keys the looped lift
 * sound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Entitas.Unity;
using TMPro;
using UnityEngine;

public class InfinityTowerManager : MonoBehaviour
{
    public float startTweenDuration;
    public Ease startTweenEase;
    public float endTweenDuration;
    public Ease endTweenEase;

    public CameraShakeConfig startAnimShakeConfig;
    public CameraShakeConfig exitSceneShakeConfig;

    public List<Renderer> scrollingWalls;
    public Vector2 scrollSpeed = new Vector2(0.0f, 0.3f);
    /// <summary>
    /// Live scroll speed, tweened between zero, scrollSpeed and -scrollSpeed; while it equals zero,
    /// Update skips all per-frame work.
    /// </summary>
    [NonSerialized] public Vector2 currScrollSpeed = Vector2.zero;
    private MaterialPropertyBlock wallMatPropertyBlock;
    private int offsetAmountShaderPropertyId;
    /// <summary>
    /// Accumulated wall texture offset; it is never reset, so walls resume from where they halted
    /// rather than snapping back.
    /// </summary>
    private Vector2 currOffset;
        
    public ParticleSystem particles;
    public float particleGravityScale = -0.03f;

    public List<Animation> animatedEnvironmentObjs;
    
    public GameObject interactableSwitchGraphic;
    public GameObject interactableSwitchStartWaveInteractable;
    public GameObject interactableSwitchExitInteractable;

    public InfinityTowerSpawnerManager spawnerManager;

    public SpriteRenderer entranceLightGlow;
    public GameObject entrancePortal;

    public float chainScrollSpeedMultiplier = 1f;

    /// <summary>
    /// One chain or chain segment to slide; reverseDirection flips its movement and
    /// additionalSpeedMultiplier scales it on top of chainScrollSpeedMultiplier.
    /// </summary>
    [Serializable]
    public struct InfinityTowerChainInfo
    {
        public GameObject chain;
        public bool reverseDirection;
        public float additionalSpeedMultiplier;

        public InfinityTowerChainInfo(GameObject chain, bool reverseDirection, float additionalSpeedMultiplier)
        {
            this.chain = chain;
            this.reverseDirection = reverseDirection;
            this.additionalSpeedMultiplier = additionalSpeedMultiplier;
        }
    }

    public List<InfinityTowerChainInfo> chains;
    /// <summary>
    /// The segments Update actually moves, built by PopulateChainSegments from the children of each
    /// chains entry, each copying its parent's direction and multiplier.
    /// </summary>
    public List<InfinityTowerChainInfo> chainSegments;
    
    public GameObject timerObject;
    public TMP_Text timer;
    /// <summary>
    /// True while SetTimerDisplaySmooth's tween owns the timer text, which stops Update from
    /// overwriting it with the real remaining seconds.
    /// </summary>
    private bool timerTweening;

    public SoundData liftMovingSfx;
    
    private void Awake()
    {
        // The property id is cached once so the per-frame SetVector calls avoid a string lookup.
        offsetAmountShaderPropertyId = Shader.PropertyToID("OffsetAmount");
        // One block is shared by every wall; GetPropertyBlock refills it per renderer before the
        // offset is set, so other per-renderer values carry over.
        wallMatPropertyBlock = new MaterialPropertyBlock();
    }
    
    private void OnEnable()
    {
        // StartAnimations and StopAnims look up this linked entity's id to play and stop the lift
        // sound.
        var entity = Contexts.sharedInstance.game.CreateEntity();
        gameObject.Link(entity);

    }

    private void OnDisable()
    {
        gameObject.Unlink();
    }

    public void StartAnimations(Action onCompleteCallback)
    {
        // Killing the shared id first keeps a running stop or reverse tween from fighting the new
        // targets; the new tweens start from whatever values the killed ones left.
        DOTween.Kill("InfinityEnvironmentTweens");

        if (startAnimShakeConfig)
        {
            startAnimShakeConfig.ShakeCamera();
        }

        DOTween.To(() => currScrollSpeed, x => currScrollSpeed = x, scrollSpeed, startTweenDuration)
            .SetEase(startTweenEase)
            .SetId("InfinityEnvironmentTweens");

        // MainModule is a struct, but its property setters write through to the particle system,
        // so the lambdas can tween this local copy.
        ParticleSystem.MainModule particleSystem = particles.main;
        DOTween.To(() => particleSystem.gravityModifierMultiplier, x => particleSystem.gravityModifierMultiplier = x, particleGravityScale, startTweenDuration)
            .SetEase(startTweenEase)
            .SetId("InfinityEnvironmentTweens");

        foreach (Animation objAnim in animatedEnvironmentObjs)
        {
            objAnim.Play();
            // Playing the clip and zeroing its speed holds it on its current frame, then the tween
            // ramps speed from 0 to 1 so the machinery eases into motion.
            var animState = objAnim["World_Infinity_Machinery"];
            animState.normalizedSpeed = 0f;
            
            DOTween.To(() => animState.speed, x => animState.speed = x, 1f, startTweenDuration)
                .SetEase(startTweenEase)
                .SetId("InfinityEnvironmentTweens");
        }

        entranceLightGlow.DOFade(0f, startTweenDuration)
            .SetId("InfinityEnvironmentTweens");
        entrancePortal.SetActive(false);

        // Clearing any pending Start trigger first ensures the switch graphic only receives Stop.
        var interactableAnimator = interactableSwitchGraphic.GetComponent<Animator>();
        interactableAnimator.ResetTrigger(AnimatorHash.Start);
        interactableAnimator.SetTrigger(AnimatorHash.Stop);

        if (liftMovingSfx != null)
        {
            Contexts.sharedInstance.audio.PlaySoundLooped(gameObject.GetSpecificEntity<GameEntity>().id.value, liftMovingSfx, Vector3.zero, startTweenDuration);
        }
        
        // The callback runs after a plain delay equal to the start duration rather than on tween
        // completion, so it fires even if those tweens are killed early. It is skipped when
        // null, like the other completion callbacks.
        DOTween.Sequence()
            .AppendCallback(() => onCompleteCallback?.Invoke())
            .SetDelay(startTweenDuration);
    }

    /// <summary>
    /// Decelerates everything over endTweenDuration and only then runs the reversed start, so the
    /// callback fires after both durations, for example 1 s plus 2 s gives 3 s.
    /// </summary>
    public void PlayExitAnimation(Action onCompleteCallback)
    {
        if (exitSceneShakeConfig)
        {
            exitSceneShakeConfig.ShakeCamera();
        }
        
        StopAnims(() =>
        {
            PlayAnimsReversed(onCompleteCallback);
        });
    }
    
    /// <summary>
    /// Mirrors StartAnimations with negated targets, so scroll, particle gravity and clip speed
    /// drive the walls, particles and chains the opposite way; it leaves the glow, portal, switch
    /// and sound untouched.
    /// </summary>
    public void PlayAnimsReversed(Action onCompleteCallback)
    {
        DOTween.Kill("InfinityEnvironmentTweens");

        if (startAnimShakeConfig)
        {
            startAnimShakeConfig.ShakeCamera();
        }

        DOTween.To(() => currScrollSpeed, x => currScrollSpeed = x, -scrollSpeed, startTweenDuration)
            .SetEase(startTweenEase)
            .SetId("InfinityEnvironmentTweens");

        ParticleSystem.MainModule particleSystem = particles.main;
        DOTween.To(() => particleSystem.gravityModifierMultiplier, x => particleSystem.gravityModifierMultiplier = x, -particleGravityScale, startTweenDuration)
            .SetEase(startTweenEase)
            .SetId("InfinityEnvironmentTweens");

        foreach (Animation objAnim in animatedEnvironmentObjs)
        {
            objAnim.Play();
            var animState = objAnim["World_Infinity_Machinery"];
            // Zeroing speed again holds the clip before ramping it toward -1.
            animState.normalizedSpeed = 0f;
            
            DOTween.To(() => animState.speed, x => animState.speed = x, -1f, startTweenDuration)
                .SetEase(startTweenEase)
                .SetId("InfinityEnvironmentTweens");
        }

        // The callback waits a plain delay of startTweenDuration, not tween completion.
        DOTween.Sequence()
            .AppendCallback(() =>
            {
                if (onCompleteCallback != null)
                {
                    onCompleteCallback();
                }
            })
            .SetDelay(startTweenDuration);
    }

    /// <summary>
    /// The switch reset is combined onto the caller's delegate, so the caller's callback runs first
    /// and the Animator swap after it; with a null callback, only the reset runs.
    /// </summary>
    public void StopAllAnimations(Action onCompleteCallback)
    {
        onCompleteCallback += () =>
        {
            // TryGetComponent lets this step pass silently if the switch graphic has no Animator.
            if (interactableSwitchGraphic.TryGetComponent(out Animator animator))
            {
                animator.ResetTrigger(AnimatorHash.Stop);
                animator.SetTrigger(AnimatorHash.Start);
            }
        };
        
        StopAnims(onCompleteCallback);
        // The glow fades back in alongside the stop, but the entrance portal stays inactive.
        RestoreEntranceLight();
    }

    private void PopulateChains()
    {
        // Rebuilds chains from every active scene object whose name contains "Infinity_Chain "
        // (with the trailing space); each entry gets default direction and multiplier, so earlier
        // per-chain settings are replaced.
        List<GameObject> objects = FindObjectsOfType<GameObject>().ToList();

        chains.Clear();
        foreach(GameObject gameObject in objects)
        {
            if (gameObject.name.Contains("Infinity_Chain "))
            {
                chains.Add(new InfinityTowerChainInfo(gameObject, false, 1f));
            }
        }
    }

    private void PopulateChainSegments()
    {
        chainSegments.Clear();

        for (int i = 0; i < chains.Count; i++)
        {
            InfinityTowerChainInfo chainInfo = chains[i];

            // Enumerating a Transform yields only direct children, so deeper descendants are not
            // added as segments.
            foreach (Transform segment in chainInfo.chain.transform)
            {
                chainSegments.Add(new InfinityTowerChainInfo(segment.gameObject, chainInfo.reverseDirection, chainInfo.additionalSpeedMultiplier));
            }
        }
    }
    
    /// <summary>
    /// Eases scroll, particle gravity and clip speed to zero over endTweenDuration; the clips are
    /// not replayed, so they freeze on their current frame.
    /// </summary>
    public void StopAnims(Action onCompleteCallback)
    {
        DOTween.Kill("InfinityEnvironmentTweens");

        DOTween.To(() => currScrollSpeed, x => currScrollSpeed = x, Vector2.zero, endTweenDuration)
            .SetEase(endTweenEase)
            .SetId("InfinityEnvironmentTweens");
        
        ParticleSystem.MainModule particleSystem = particles.main;
        DOTween.To(() => particleSystem.gravityModifierMultiplier, x => particleSystem.gravityModifierMultiplier = x, 0f, endTweenDuration)
            .SetEase(endTweenEase)
            .SetId("InfinityEnvironmentTweens");

        foreach (Animation objAnim in animatedEnvironmentObjs)
        {
            var animState = objAnim["World_Infinity_Machinery"];
            DOTween.To(() => animState.speed, x => animState.speed = x, 0f, endTweenDuration)
                .SetEase(endTweenEase)
                .SetId("InfinityEnvironmentTweens");
        }

        if (liftMovingSfx != null)
        {
            Contexts.sharedInstance.audio.StopSound(gameObject.GetSpecificEntity<GameEntity>().id.value, liftMovingSfx, endTweenDuration);
        }
        
        // The callback runs after a plain endTweenDuration delay and is skipped when null.
        DOTween.Sequence()
            .AppendCallback(() =>
            {
                if (onCompleteCallback != null)
                {
                    onCompleteCallback();
                }
            })
            .SetDelay(endTweenDuration);
    }

    /// <summary>
    /// The fade uses the shared environment id, so a later StartAnimations kill cancels a fade
    /// still in progress.
    /// </summary>
    public void RestoreEntranceLight()
    {
        entranceLightGlow.DOFade(1f, startTweenDuration)
            .SetId("InfinityEnvironmentTweens");
    }

    private void Update()
    {
        // This early return also skips the timer refresh below, so the timer text only updates
        // from here while the environment is scrolling.
        if (currScrollSpeed == Vector2.zero)
        {
            return;
        }

        // The offset integrates speed over time; at 0.3 units per second and 60 fps it grows by
        // 0.005 per frame.
        currOffset += currScrollSpeed * Time.deltaTime;
        foreach (Renderer wall in scrollingWalls)
        {
            wall.GetPropertyBlock(wallMatPropertyBlock);
            wallMatPropertyBlock.SetVector(offsetAmountShaderPropertyId, currOffset);
            wall.SetPropertyBlock(wallMatPropertyBlock);
        }

        // Chains move against the wall scroll direction, scaled by chainScrollSpeedMultiplier; the
        // Vector2 converts to a Vector3 with z of zero.
        Vector3 chainOffset = -currScrollSpeed * chainScrollSpeedMultiplier * Time.deltaTime;
        foreach (var chainInfo in chainSegments)
        {
            Vector3 speedOffset = chainOffset * chainInfo.additionalSpeedMultiplier;
            Vector3 pos = chainInfo.chain.transform.localPosition;
            if (chainInfo.reverseDirection)
            {
                pos -= speedOffset;
            }
            else
            {
                pos += speedOffset;
            }

            // Wraps local y into about -10 to 10 by jumping 20 units, so a segment leaving one end
            // reappears at the other; for example 10.02 becomes -9.98.
            if (pos.y > 10f)
            {
                pos.y -= 20f;
            }
            else if (pos.y < -10f)
            {
                pos.y += 20f;
            }
            
            chainInfo.chain.transform.localPosition = pos;
        }

        // Refreshes the text only while the game context has a timer and no smooth tween is
        // running.
        if (Contexts.sharedInstance.game.hasInfinityTowerTimer)
        {
            if (!timerTweening)
            {
                SetTimerDisplayImmediate();
            }
        }
    }

    public void SetTimerDisplayImmediate()
    {
        SetTimerDisplayImmediate(Contexts.sharedInstance.game.infinityTowerTimer.secondsRemaining);
    }

    public void SetTimerDisplayImmediate(float time)
    {
        if (timer == null)
        {
            return;
        }

        // For 125.7 seconds, minutes is 2 and seconds is floor(5.7), which is 5, giving "2:05".
        int minutes = Mathf.FloorToInt(time / 60);
        int seconds = Mathf.FloorToInt(time % 60);
        string formattedTime = string.Format("{0:0}:{1:00}", minutes, seconds);

        timer.text = formattedTime;
    }

    /// <summary>
    /// Animates the displayed number from previousTime to targetTime through the float overload on
    /// each update; killing a prior tween does not run its OnComplete, so timerTweening stays true
    /// into the new one.
    /// </summary>
    public void SetTimerDisplaySmooth(float previousTime, float targetTime, float tweenDuration)
    {
        if (timerTweening)
        {
            DOTween.Kill("InfinityTimerTween");
        }

        timerTweening = true;
        float currTime = Contexts.sharedInstance.game.infinityTowerTimer.secondsRemaining;
        DOVirtual.Float(previousTime, targetTime, tweenDuration, SetTimerDisplayImmediate)
            .SetId("InfinityTimerTween")
            .OnComplete(() =>
            {
                timerTweening = false;
            });
    }
}
