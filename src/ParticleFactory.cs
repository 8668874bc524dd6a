using UnityEngine;

/// <summary>
/// Spawns a pooled particle object and sets how its particle system ends, depending on whether a
/// despawner is present.
/// </summary>
public static class ParticleFactory
{
    public static GameObject SpawnParticles(string identifier, Vector3 position)
    {
        // The identifier must name a pooled object with a ParticleSystem on its root, or
        // GetComponent below returns null.
        GameObject particleGameobject = Gardaro.SingletonMonoBehaviour<ProjectStar.GameObjectManager>.Instance.Spawn(identifier, true, false);
        particleGameobject.transform.position = position;

        var mainModule = particleGameobject.GetComponent<ParticleSystem>().main;
        if (particleGameobject.TryGetComponent<ParticleSystemDespawnerBehaviour>(out var despawnBehaviour))
        {
            // use "callback" stop action so that the despawner script can take care of recycle timing (instead of using "destroy", which will destroy objects and not recycle them to pool)
            mainModule.stopAction = ParticleSystemStopAction.Callback;
        }
        else
        {
            // fallback behaviour: let the particle system destroy itself. even if the prefab is supposed to be in a pool
            mainModule.stopAction = ParticleSystemStopAction.Destroy;
            Debug.LogWarning($"Trying to use SpawnParticle, but gameObject {particleGameobject.name} does not have a ParticleSystemDespawnerBehaviour attached! As a result, pooling is not enabled.");
        }
        // despawnBehaviour is null on the Destroy path, so only pooled effects get the key to
        // recycle under.
        if (despawnBehaviour != null)
        {
            despawnBehaviour.particleKey = identifier;
        }

        return particleGameobject;
    }
}
