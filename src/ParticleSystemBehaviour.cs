/*
 * Holds a list of keyed particle systems. In play mode, Awake destroys the object if
 * Main.ValidateMain fails; otherwise it turns off every listed particle and registers itself on a
 * new framework entity. PlayParticles and StopParticles take a list of keys, match every entry
 * with each key, and act on that entry's particle system and all particle systems under it. Awake
 * does nothing in edit mode.
 */
using ProjectStar;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class ParticleSystemBehaviour : MonoBehaviour
{
    /// <summary>
    /// If not empty, the particle system will attach itself to and track this object instead of the default main camera.
    /// </summary>
    [Tooltip("If not empty, the particle system will attach itself to and track this object instead of the default main camera.")]
    public GameObject attachedCameraOverride;
    /// <summary>
    /// Several entries may share a key, and each of them is acted on.
    /// </summary>
    public List<KeyValuePair> particleSystemData = new List<KeyValuePair>();

    private void Awake()
    {
        if(Application.isPlaying)
        {
            if(!Main.ValidateMain())
            {
                // Returning here skips disabling the particles and registering the entity.
                Destroy(this.gameObject);
                return;
            }

            DisableAllParticles();
            var entity = Contexts.sharedInstance.framework.CreateEntity();
            entity.ReplaceParticleSystem(this);
        }
    }

    /// <summary>
    /// Deactivates each listed object and stops its system, so nothing plays until PlayParticles
    /// turns it back on.
    /// </summary>
    public void DisableAllParticles()
    {
        foreach (var particlePairData in particleSystemData)
        {
            var particle = particlePairData.value;
            particle.gameObject.SetActive(false);
            particle.Stop();
        }
    }

    public void StopParticles(List<ParticleSystemKey> targetParticles)
    {
        for (int i = 0; i < targetParticles.Count; i++)
        {
            ParticleSystemKey currKey = targetParticles[i];

            List<KeyValuePair> outParticleList = particleSystemData.FindAll(item => item.key == currKey);
            // A key with no matching entries gives an empty list, so nothing happens for it.
            if (outParticleList != null)
            {
                foreach (var outParticlePair in outParticleList)
                {
                    // Without includeInactive this finds only active systems; objects already
                    // turned off by DisableAllParticles are skipped. Objects are stopped but stay
                    // active.
                    ParticleSystem[] childParticles = outParticlePair.value.GetComponentsInChildren<ParticleSystem>();
                    foreach (var item in childParticles)
                    {
                        item.Stop();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets prewarm on each system before activating and playing it, so one call's choice applies
    /// to every matched system.
    /// </summary>
    public void PlayParticles(List<ParticleSystemKey> targetParticles, bool usePrewarm)
    {
        for (int i = 0; i < targetParticles.Count; i++)
        {
            ParticleSystemKey currKey = targetParticles[i];

            List<KeyValuePair> outParticleList = particleSystemData.FindAll(item => item.key == currKey);
            if (outParticleList != null)
            {
                foreach (var outParticlePair in outParticleList)
                {
                    // Includes inactive systems, because DisableAllParticles turned their objects
                    // off.
                    ParticleSystem[] childParticles = outParticlePair.value.GetComponentsInChildren<ParticleSystem>(true);
                    foreach (var item in childParticles)
                    {
                        var main = item.main;
                        main.prewarm = usePrewarm;
                        item.gameObject.SetActive(true);
                        item.Play();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Serializable so the pairs can be edited in the inspector.
    /// </summary>
    [System.Serializable]
    public class KeyValuePair
    {
        public ParticleSystemKey key;
        public ParticleSystem value;
    }
}
