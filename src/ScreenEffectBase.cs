/*
 * Common base for every screen effect asset. Play starts the effect, GetDuration tells
 * ScreenEffectPlayer how long to wait, and PlayComplete and ResetEffect run afterwards.
 */
using System;
using UnityEngine;
using DG.Tweening;

[System.Serializable]
public abstract class ScreenEffectBase : ScriptableObject
{
    [Tooltip("Calls reset after playing")]
    public bool AutoReset;
    
    public float playDuration;
    
    public bool ignoreTimeScale;
    
    /// <summary>
    /// Tween id for subclasses; LoadingScreen stores its instance id here.
    /// </summary>
    protected int ID;

    public abstract void Play(Action completionCallback = null);

    public virtual void PlayComplete()
    {
    }

    public virtual void KillAllTweens()
    {
        DOTween.Kill(GetInstanceID());
    }

    public virtual void ResetEffect()
    {
    }

    public bool EffectCompleted()
    {
        // Always true, so ScreenEffectPlayer never waits on it.
        return true;
    }

    public virtual float GetDuration()
    {
        return playDuration;
    }
}
