/*
 * Passes the end of a projectile's death animation to its ProjectileBehaviour. Awake falls back to
 * the nearest ProjectileBehaviour among the parents when projectileObj isn't assigned.
 * OnFinishDeathAnim, called as an animation event, waits the longer of the trail time and the
 * particle start lifetime before the projectile fully despawns.
 */
using UnityEngine;

public class ProjectileAnimEventBehaviour : MonoBehaviour {
    public GameObject projectileObj;

    public void Awake() {
        // Attempt to find the ProjectileBehavior's GameObject
        if (projectileObj == null) {
            Debug.LogWarning("Projectile Reference not set in the inspector for " + gameObject.name + "'s ProjectileAnimEventBehaviour.");
            ProjectileBehaviour pb = GetComponentInParent<ProjectileBehaviour>();
            if (pb == null) {
                Debug.LogWarning("ProjectileAnimEventBehaviour unable to automatically link to projectile object.");
                return;
            }
            projectileObj = pb.gameObject;
        }
    }

    public void OnFinishDeathAnim() {
        GameEntity entity =projectileObj.GetSpecificEntity<GameEntity>();
        float lingerDuration = 0.0f;

        if (entity != null) {
            if (entity.hasTrailRenderer) {
                lingerDuration = entity.trailRenderer.value.time;
            }
            if (entity.hasParticleEffect) {
                // Takes the longer linger, e.g. trail time 0.3 and particle lifetime 0.8 give 0.8;
                // with neither component the delay stays 0.
                lingerDuration = Mathf.Max(lingerDuration, entity.particleEffect.value.main.startLifetime.constantMax);
            }
        }

        ProjectileBehaviour projectileScript = projectileObj.GetComponent<ProjectileBehaviour>();
        // The coroutine runs on this component, not on the projectile object.
        StartCoroutine(projectileScript.DelayBeforeDespawn(lingerDuration, entity));
    }
}
