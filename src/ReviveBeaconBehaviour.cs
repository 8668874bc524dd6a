/*
 * Drives the visuals and collider of a revive beacon entity: linking gives the entity this
 * transform, the collider, an empty overlap list and a zero timer. The display spins up while a
 * target is in the vicinity and slows to rest otherwise. Enabling plays the start clip with idle
 * queued; the outro plays the end clip and hides the display after that clip's length; Shutdown
 * plays the end clip and can mark the object for destruction. SetInitialScale sizes the sphere
 * collider and display from the revive config, using the ship radius when the revivable entity is
 * the player ship.
 */
using Entitas.Unity;
using System.Collections;
using UnityEngine;

public class ReviveBeaconBehaviour : EntitasMono<GameEntity, GameContext>
{
    [Header("[ Visuals settings ]")]
    public float maxRotSpeed = 10;
    public float rotSmoothTime = 0.8f;

    public Collider coll;

    public Animation reviveAnimation;
    public AnimationClip startClip;
    public AnimationClip idleClip;
    public AnimationClip endClip;

    public GameObject displayRoot;
    public Animation revivePulseAnimation;

    private float currRotSpeed;
    private float rotTarget = 0.0f;
    private Vector3 displayRootInitialScale;

    protected virtual void Awake()
    {
        // Captured once so later sizing multiplies the original scale instead of compounding, e.g.
        // initial 1 and size 3 give scale 3.
        displayRootInitialScale = displayRoot.transform.localScale;
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        OnReviveStart();
    }

    protected virtual void Update()
    {
        CircleRotationUpdate();
    }

    private void CircleRotationUpdate()
    {
        // Velocity restarts at zero each call, so no smoothing momentum carries between frames;
        // speed is clamped non-negative and applied as degrees per Update.
        float v = 0;
        currRotSpeed = Mathf.SmoothDampAngle(currRotSpeed, rotTarget, ref v, rotSmoothTime, maxRotSpeed);
        currRotSpeed = Mathf.Max(currRotSpeed, 0);
        transform.Rotate(0, currRotSpeed, 0);
    }

    protected override void Link(GameEntity e)
    {
        e.AddTransform(transform);
        e.AddCollider(coll);
        e.AddOverlapList(new());
        e.AddTimer(0);
    }

    public void ToggleVisibility(bool value)
    {
        displayRoot.SetActive(value);
    }

    public void OnReviveVicinityUpdate(bool targetInVicinity)
    {
        if (targetInVicinity)
        {
            EnterVicinity();
        }
        else
        {
            ExitVicinity();
        }
    }

    public void EnterVicinity()
    {
        rotTarget = maxRotSpeed;
    }

    public void ExitVicinity()
    {
        rotTarget = 0;
    }

    public virtual void OnReviveTick()
    {
        revivePulseAnimation.Play();
    }

    public virtual void OnReviveDecay()
    {
    }

    public virtual void SetInitialScale()
    {
        // Stays 1 when there is no linked beacon or revivable entity.
        float sizeToSet = 1.0f;
        // setting the initial scale
        var linkedEntity = GetLinkedEntity();
        if (linkedEntity != null && linkedEntity.hasReviveBeacon)
        {
            var revivableEntity = linkedEntity.reviveBeacon.revivableEntity;
            if (revivableEntity != null)
            {
                if (revivableEntity.isPlayerShip)
                {
                    sizeToSet = AddressableSingletonScriptableObject<GameConfig>.Instance.reviveConfig.shipReviveTriggerDetectionRadius;
                }
                else
                {
                    sizeToSet = AddressableSingletonScriptableObject<GameConfig>.Instance.reviveConfig.playerReviveTriggerDetectionRadius;
                }
            }
        }
        SetColliderAndVisualSize(sizeToSet);
    }

    protected void SetColliderAndVisualSize(float targetScale)
    {
        if (coll.TryGetComponent<SphereCollider>(out var sphereCollider))
        {
            sphereCollider.radius = targetScale;
        }

        displayRoot.transform.localScale = displayRootInitialScale * targetScale;
    }

    public void OnReviveStart()
    {
        StopCoroutine("DisplayRootHideRoutine");
        displayRoot.SetActive(true);

        reviveAnimation.Play(startClip.name);
        reviveAnimation.PlayQueued(idleClip.name);
    }

    public void OnReviveOutro()
    {
        reviveAnimation.Play(endClip.name);
        StartCoroutine(DisplayRootHideRoutine(endClip.length));
    }

    IEnumerator DisplayRootHideRoutine(float duration)
    {
        yield return new WaitForSeconds(duration);
        displayRoot.SetActive(false);
    }

    public void Shutdown(bool killEntity = true)
    {
        displayRoot.SetActive(true);
        reviveAnimation.Play(endClip.name);

        if (killEntity)
        {
            UnityEntitasHelper.MarkEntityDestroy(gameObject);
        }
    }
}
