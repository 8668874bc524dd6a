/*
 * Links a pooled AoE GameObject to a game entity: Link stores the entity and adds transform,
 * animator, collider and collider type components to it. Animation-driven calls then flag a cast
 * hit or set a short despawn delay on that entity. The pool callback marks the entity destroyed,
 * resets the animator, unparents the object and deactivates it.
 */
using Gardaro;
using ProjectStar;
using Sigtrap.Relays;
using UnityEngine;
using Entitas.Unity;

public class AoeBehaviour : EntitasMono<GameEntity, GameContext>, IPoolable, IPoolableOnDead, IDisableInPool
{
    public Animator animator;
    
    public Collider coll;
	[HideInInspector]
    public AoeColliderType colliderType;
    
    public Relay onReturnToPoolRelay => _onReturnToPoolRelay;
    private Relay _onReturnToPoolRelay = new Relay ();

    private GameEntity entity;
    
    public void ValidateCollider()
    {
	    // Checks run in the order sphere, box, capsule; any other collider, or none, logs an error
	    // and leaves colliderType unchanged.
	    if (coll as SphereCollider != null)
	    {
		    colliderType = AoeColliderType.SPHERE;
		    return;
	    }

	    if (coll as BoxCollider != null)
	    {
		    colliderType = AoeColliderType.BOX;
		    return;
	    }

	    if (coll as CapsuleCollider != null)
	    {
		    colliderType = AoeColliderType.CAPSULE;
		    return;
	    }

	    Debug.LogError("Invalid collider assigned. Only spheres, boxes, and capsules allowed.");
    }

    public void CastAoeHit()
    {
	    entity.isAoeCastingHit = true;
    }

    public void OnFullyDespawned()
    {
		entity.ReplaceDespawnDelay(0.1f, 0);
    }

    public void DespawnImmediate()
    {
	    // Needs the entity from Link and its aoeInfo, which holds the object handed back to the
	    // pool.
	    GenericPoolHandler.Instance.ReturnObjToPool(entity.aoeInfo.value);
	    gameObject.MarkEntityDestroy ();
    }

    #region Link Entity
    protected override void Link(GameEntity entity)
    {
    	this.entity = entity;
	    
        entity.AddTransform(transform);
		
        if (animator)
        {
            entity.AddAnimator(animator);
            animator.gameObject.Link(entity);
        }

        if (coll)
	    {
		    entity.AddCollider(coll);
        }

        // Runs even when coll is unset, so the entity still gets a collider type component,
        // holding whatever colliderType already had.
        ValidateCollider();
        entity.AddAoeColliderType(colliderType);
	}
    #endregion
    
    #region IPoolable

    public void OnPoolDead ()
    {
        gameObject.MarkEntityDestroy ();
        if (animator)
        {
            animator.WriteDefaultValues();
        }
        // Remove parenting
        transform.SetParent(null);
        gameObject.SetActive(false);
    }

    GameObject IPoolable.gameObject => gameObject;

    #endregion
}
