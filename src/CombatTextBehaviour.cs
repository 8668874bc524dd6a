/*
 * Pooled combat text instance: Play stores a completion callback and runs an animation on this
 * object, and when the tween ends it calls back with itself. Pool hooks switch the text mesh on
 * when the instance becomes alive and off when it is dead.
 */
using System;
using DG.Tweening;
using ProjectStar;
using Sigtrap.Relays;
using TMPro;
using UnityEngine;

public class CombatTextBehaviour : MonoBehaviour, IPoolable, IDisableInPool, IPoolableOnAlive, IPoolableOnDead
{
    public TextMeshPro textMesh;

    private      TweenCallback _onCompleteTweenCallback;
    /// <summary>
    /// The delegate is built once from OnTweenComplete and reused, so repeated plays do not create
    /// a new one each time.
    /// </summary>
    private TweenCallback onCompleteTweenCallback
    {
        get
        {
            if (_onCompleteTweenCallback == null)
            {
                _onCompleteTweenCallback = OnTweenComplete;
            }
            return _onCompleteTweenCallback;
        }
    }

    Action<CombatTextBehaviour> onComplete;


    Relay _onReturnToPoolRelay = new Relay();
    public Relay onReturnToPoolRelay
    {
        get
        {
            return _onReturnToPoolRelay;
        }
    }

    GameObject IPoolable.gameObject
    {
        get
        {
            return gameObject;
        }
    }

    private void Awake()
    {
        // Falls back to a TextMeshPro in the children when none is assigned.
        if (textMesh == null)
        {
            textMesh = GetComponentInChildren<TextMeshPro>();
        }
    }

    public void Play(CombatTextAnimation animation, Action<CombatTextBehaviour> onComplete, float fontSizeMultiplier = 1, TMP_ColorGradient colorOverride = null)
    {
        // Overwrites any earlier callback, so only the latest one fires on completion.
        this.onComplete = onComplete;
        animation.Play(this, fontSizeMultiplier,colorOverride, onCompleteTweenCallback);
    }

    private void OnTweenComplete()
    {
        onComplete?.Invoke(this);
    }

    public void OnPoolAlive()
    {
        textMesh.enabled = true;
    }

    public void OnPoolDead()
    {
        textMesh.enabled = false;
    }
}
