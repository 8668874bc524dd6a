/*
 * When the attached particle system stops, it returns this object to the game object manager, but
 * only if particleKey has been set.
 */
using UnityEngine;
using Gardaro;
using ProjectStar;

public class ParticleSystemDespawnerBehaviour : MonoBehaviour
{
    [System.NonSerialized]
    public string particleKey;

    private void OnParticleSystemStopped()
    {
        if (particleKey != null)
        {
            SingletonMonoBehaviour<GameObjectManager>.Instance.DespawnNonEntity(gameObject);
        }
    }
}
