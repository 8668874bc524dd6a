/*
 * PlayMaker action that builds one DOTween sequence. The sequence eases the manager's scroll speed
 * and the particle gravity multiplier to their targets, holds them for scrollDuration, then eases
 * the speed to zero and the gravity back to its starting value.
 */
using DG.Tweening;
using HutongGames.PlayMaker;

[ActionCategory("Custom - Infinity Tower")]
[NoteAttribute("Note that the total duration will be startTweenDuration + scrollDuration + stopTweenDuration.")]
public class InfinityTowerScrollBackground : InfinityTowerFSMActionBase
{
    public UnityEngine.Vector2 scrollSpeed;
    public float particleGravityScale;
    
    public float startTweenDuration;
    public Ease startEase;
    
    public float stopTweenDuration;
    public Ease stopEase;

    public float scrollDuration;

    public bool noWait;
    
    public override void OnEnter()
    {
        var startTween = DOTween.Sequence();

        startTween.Append(DOTween.To(() => manager.currScrollSpeed, x => manager.currScrollSpeed = x, scrollSpeed, startTweenDuration)
            .SetEase(startEase));

        UnityEngine.ParticleSystem.MainModule particleSystem = manager.particles.main;

        // Captured before any tween runs so the stop phase restores the multiplier the particle
        // system had on entry.
        float originalParticleGravityScale = particleSystem.gravityModifierMultiplier;
        
        // Inserted at time 0 so the gravity tween runs alongside the speed ramp-up rather than
        // after it.
        startTween.Insert(0f,
            DOTween.To(() => particleSystem.gravityModifierMultiplier,
                    x => particleSystem.gravityModifierMultiplier = x, particleGravityScale, startTweenDuration)
                .SetEase(startEase));
        
        startTween.AppendInterval(scrollDuration);

        startTween.Append(DOTween.To(() => manager.currScrollSpeed, x => manager.currScrollSpeed = x, UnityEngine.Vector2.zero, stopTweenDuration)
            .SetEase(stopEase));
        
        // Placed at startTweenDuration + scrollDuration to run alongside the speed slow-down;
        // example: a 1 s start and a 3 s scroll put both at 4 s.
        startTween.Insert(startTweenDuration + scrollDuration,
            DOTween.To(() => particleSystem.gravityModifierMultiplier,
                    x => particleSystem.gravityModifierMultiplier = x, originalParticleGravityScale, stopTweenDuration)
                .SetEase(stopEase));

        // Without noWait the action finishes when the whole sequence completes; with noWait it
        // finishes now while the sequence keeps playing.
        if (!noWait)
            startTween.OnComplete(Finish);
        else
            Finish();
    }

    public override string AutoName()
    {
        return PlayMakerUtils.GetNoWaitNaming(this, noWait);
    }
}
