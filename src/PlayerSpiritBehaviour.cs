/*
 * Links a spirit's GameObject to its entity. It reuses or adds an Animator on the first child and
 * gives it the spirit controller from game config. It then registers the animator, transform,
 * facing, render transform, destination relay and nav mesh agent on the entity, and sets the
 * spirit and following flags.
 */
using Entitas.Unity;
using UnityEngine;
using UnityEngine.AI;


public class PlayerSpiritBehaviour : EntitasMono<GameEntity, GameContext> {
    public Transform renderTransform;

    void Start() {
    }

    protected override void Link(GameEntity e) {
        // Requires at least one child; GetChild(0) throws otherwise.
        var child = transform.GetChild(0).gameObject;
        if (!child.TryGetComponent(out Animator animator)) {
            animator = child.AddComponent<Animator>();
        }
        animator.runtimeAnimatorController = GameConfig.Instance.spiritConfig.spiritAnimator;
        e.AddAnimator(animator);
        e.AddTransform(transform);
        e.AddFacing(Vector3.right, true, false);
        e.AddRenderTransform(renderTransform, renderTransform.transform.localScale);
        e.AddDestinationRelay(new Sigtrap.Relays.Relay());
        e.isSpirit = true;
        e.isFollowing = true;
        e.AddNavMeshAgent(GetComponent<NavMeshAgent>());
        // Linking the child lets animator state behaviours on it find this entity through
        // animator.gameObject.
        animator.gameObject.Link(e);
    }
}
