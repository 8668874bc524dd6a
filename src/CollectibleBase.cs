/*
 * Base behaviour for pooled pickups that are pulled by a collider tagged "Magnet" and are
 * collected on contact with any other trigger. While the object stays in a Magnet trigger, one
 * magnet event is created per activation. Entering any other trigger destroys that event, raises a
 * collected event and plays the collect clip and sound. Subclasses apply the reward in DoOnCollect
 * and then dispatch onCollectCallback after a delay; OnEnable wires that callback to despawn the
 * object. Child sprite alphas recorded in Awake are reused by culling fades and flicker restore,
 * while OnDisable clears magnet state, coroutines and listeners before the next use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using ProjectStar;
using Sigtrap.Relays;

public abstract class CollectibleBase : MonoBehaviour, ICollectible, IPoolable, IPoolableOnDead, ILifetimeTracker, IGenericSpawnerTarget, ILifetimeExpireFlickerTarget
{
    /// <summary>
    /// Amount passed with the collected event; subclasses turn it into their reward.
    /// </summary>
    public int value;
    /// <summary>
    /// Re-armed in each OnEnable with a single despawn handler and cleared in OnDisable.
    /// </summary>
    public Relay onCollectCallback  = new Relay();
    //----------------------------------------------------------------------
    private Relay<GameObject> _onDead           = new Relay<GameObject>();
    public Relay<GameObject> OnDead
    {
        get
        {
            return _onDead;
        }
    }    
    
    /// <summary>
    /// Maps each child SpriteRenderer to the alpha it had in Awake, so fades and flicker can write
    /// the original values back.
    /// </summary>
    public Dictionary<SpriteRenderer, float> spriteRendererAlphaTable = new Dictionary<SpriteRenderer, float>();    
    //----------------------------------------------------------------------
    public Collider coll;
    public Animation anim;
    public AnimationClip appearAnimClip;
    public AnimationClip idleAnimClip;
    public AnimationClip collectAnimClip;

    public SoundData collectSoundData;

    /// <summary>
    /// Set by the first successful OnMagnet and cleared by CancelMagnet or OnDisable; while it is
    /// set, further Magnet contacts return early.
    /// </summary>
    private bool magnetActivated;
    /// <summary>
    /// Magnet event entity created by this collectible; it is marked destroyed whenever collection,
    /// cancel or disable ends the pull.
    /// </summary>
    private GameEntity magnetEvent;

    // Reference need to be set to avoid instantiation on the fly when a collectible trigger the event
    public DamageTextAnimation collectibleTextData;

    protected CollectibleBase()
    {
    }

    private Relay _onReturnToPoolRelay = new Relay();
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

    //----------------------------------------------------------------------
    public abstract void DoOnCollect();
    
    public void OnCollect()
    {
        DoOnCollect();
    }
    
    public virtual void DoOnCollide(Collider other)
    {
        // Only plays the clip and sound; the reward itself is applied in DoOnCollect.
        anim.Play(collectAnimClip.name);
        AudioContextExtensions.PlaySound(Contexts.sharedInstance.audio, collectSoundData, default);
    }    
    
    //---------------------------------------------------------------------
    public void OnCollide(Collider other)
    {
        // The collected event receives the other collider's transform, the value and the text data
        // before the subclass hook runs.
        GameContextExtensions.CreateCollectibleCollectedEvent(Contexts.sharedInstance.game, other.transform, value, collectibleTextData);
        DoOnCollide(other);
    }

    private void Awake()
    {
        // Cleared first because Dictionary.Add throws on a key that is already present.
        spriteRendererAlphaTable.Clear();

        // GetComponentsInChildren also returns a SpriteRenderer on this object itself, so a root
        // renderer, if present, is recorded too.
        var childSpriteRenderTable              = GetComponentsInChildren<SpriteRenderer>();
        foreach(var currChildSpriteRenderer in childSpriteRenderTable)
        {
            spriteRendererAlphaTable.Add(currChildSpriteRenderer, currChildSpriteRenderer.color.a);
        }
    }

    //----------------------------------------------------------------------
    public virtual void OnMagnet(Collider other)
    {        
        // OnTriggerStay calls this on every physics step inside the Magnet trigger, so this guard
        // keeps it to one event per activation.
        if (magnetActivated)
        {
            return;
        }

        // No pull starts while input is in any state other than World.
        if (Contexts.sharedInstance.input.GetCurrentInputState() != InputState.World)
        {
            return;
        }

        // Collectible magnetism should only be activated when gameplay processing occurred (at least one tick otherwise object contact order is undefined)
        if (Contexts.sharedInstance.input.inputStackLastUpdatedTimer.framesSinceLastUpdate < 1)
        {
            return;
        }

        // The flag is set before the event is created, so later stays in the same trigger return
        // at the first check.
        magnetActivated                         = true;
        magnetEvent                             = Contexts.sharedInstance.game.CreateCollectibleMagnetEvent(transform, other.transform, this);
        // The vector points from the magnet collider to this collectible. Y is zeroed before
        // normalizing so that height differences do not tilt it: a collectible at (2,1,0) and a
        // magnet at (0,0,0) give (2,0,0), then (1,0,0).
        Vector3 direction                       = transform.position - other.transform.position;
        direction.y                             = 0;
        direction.Normalize();
        // Adds a tenth of the vector returned by MathUtility.QuickRotateYAxis90DegRandomDir before
        // the result is stored on the event.
        direction                               += MathUtility.QuickRotateYAxis90DegRandomDir(direction) * 0.1f;
        magnetEvent.direction.value             = direction;

        // Lifetime-expire flicker on this object is restored once the pull starts.
        LifetimeExpireHandler.RestoreLifetimeExpireFlicker(gameObject);
    }

    //-----------------------------------------------------------------------    
    public void CancelMagnet()
    {
        // Unlike OnDisable, this leaves coroutines and onCollectCallback listeners in place.
        magnetActivated                     = false;
        if (magnetEvent != null)
        {
            magnetEvent.isDestroyed         = true;
            magnetEvent                     = null;
        }
    }

    //----------------------------------------------------------------------
    protected void OnTriggerEnter(Collider other)
    {
        // Any trigger not tagged Magnet counts as a collector.
        if (!other.CompareTag("Magnet"))
        {
            // A pending magnet pull is ended before the collision is handled.
            if (magnetEvent != null)
            {
                magnetEvent.isDestroyed         = true;
                magnetEvent                     = null;
            }                
            OnCollide(other);
        }
    }

    //----------------------------------------------------------------------
    protected void OnTriggerStay(Collider other)
    {
        // Checked on stay rather than on enter, so a pull blocked by input state or frame count
        // can still start on a later step.
        if (other.CompareTag("Magnet"))
        {
            OnMagnet(other);
        }
    }

    //----------------------------------------------------------------------
    protected IEnumerator DelayBeforeCallback(float delay)
    {
        // WaitForSeconds uses scaled time. The dispatch that follows runs the despawn handler
        // added in OnEnable.
        yield return new WaitForSeconds(delay);                
        onCollectCallback?.Dispatch();
    }

    //----------------------------------------------------------------------
    protected virtual void OnDisable()
    {
        if(magnetEvent != null)
        {
            magnetEvent.isDestroyed = true;
            magnetEvent = null;
        }
        magnetActivated = false;
        // Stops a pending DelayBeforeCallback, so a collectible disabled during the delay does not
        // dispatch.
        StopAllCoroutines();
        // Listeners are removed so handlers from this use do not carry into the next spawn from
        // the pool.
        onCollectCallback.RemoveAll(flushScheduled: true, flushImmediate: true);
    }

    //----------------------------------------------------------------------
    protected virtual void OnEnable()
    {
        // Cleared again before AddOnce so exactly one despawn handler is registered per enable.
        onCollectCallback.RemoveAll(flushScheduled: true, flushImmediate: true);
        onCollectCallback.AddOnce(() =>
        {
            StopAllCoroutines();
            GameObjectManager.Instance.DespawnNonEntity(gameObject);

        });

        if (coll != null)
        {
            coll.enabled                    = true;
        }

        if (anim != null)
        {
            anim.enabled                    = true;
        }

        // The appear clip plays first, and idle is queued to follow it.
        anim.Play(appearAnimClip.name);
        anim.PlayQueued(idleAnimClip.name);
        
        // Resets child alphas to the values recorded in Awake, undoing flicker or fade left from a
        // previous use.
        RestoreFlicker();
    }
    
    //-----------------------------------------------------------------------    
    public void MarkForCullDespawn(Action readyCallback)
    {
        // Spinning is not affecting the collectible rendering, fading is done via alpha
        GameplayHelper.CullingFadeOut(gameObject, spriteRendererAlphaTable, 0.35f, readyCallback);
    }    
    
    //----------------------------------------------------------------------
    public void MarkForCullSpawn(Action readyCallback)
    {        
        // Spinning is not affecting the collectible rendering, fading is done via alpha
        GameplayHelper.CullingFadeIn(gameObject, spriteRendererAlphaTable, 0.35f, readyCallback);
    }
    //-----------------------------------------------------------------------    
    public void MarkForImmediateDespawn()
    {
        // Ends the culling fade at once, using the same alpha table.
        GameplayHelper.ShutdownCullingFade(spriteRendererAlphaTable);
    }    

    public void OnPoolDead()
    {
        // Both resets run when the pool reports the object dead, clearing flicker and culling fade
        // state.
        LifetimeExpireHandler.RestoreLifetimeExpireFlicker(gameObject);
        GameplayHelper.ResetCullingFade(spriteRendererAlphaTable);
    }

    /// <summary>
    /// Yields the renderers in the alpha table as the set the lifetime flicker acts on.
    /// </summary>
    public IEnumerable<SpriteRenderer> GetFlickerVisualTargets()
    {
        // Don't include collectible root level effects so that they won't flicker
        foreach(KeyValuePair<SpriteRenderer, float> currPair in spriteRendererAlphaTable)
        {
            yield return currPair.Key;
        }
    }

    public void RestoreFlicker()
    {
        foreach(KeyValuePair<SpriteRenderer, float> currPair in spriteRendererAlphaTable)
        {
            // Color is a struct, so it is copied, changed and then written back.
            var color                           = currPair.Key.color;
            color.a                             = currPair.Value;
            currPair.Key.color                  = color;
        }
    }
}
