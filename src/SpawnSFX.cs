/*
 * Plays its configured sound through the sibling AudioEventBehaviour whenever the object is
 * enabled, and stops a looped sound on disable. Awake clears a flag that Start sets, so the first
 * OnEnable, which runs before Start, does nothing. Start then calls OnEnable itself, and every
 * later enable plays directly.
 */
using UnityEngine;

[RequireComponent(typeof(AudioEventBehaviour))]
public class SpawnSFX : MonoBehaviour
{
    [SerializeField] private SoundData sound;
    [SerializeField] private bool isLooping;

    private AudioEventBehaviour audioEventBehaviour;
    private bool isSystemInitialized;

    public void Awake()
    {
        audioEventBehaviour = GetComponent<AudioEventBehaviour>();
        isSystemInitialized = false;
    }

    public void Start()
    {
        isSystemInitialized = true;
        OnEnable();
    }

    public void OnEnable()
    {
        if (!isSystemInitialized)
        {
            return;
        }
        
        // Only warns; the null sound is still passed on below.
        if (sound == null)
        {
            Debug.LogWarning($"No sound is specified to be played in SpawnSFX for {gameObject.name}!");
        }
        
        if (!isLooping)
        {
            audioEventBehaviour.PlaySound(sound);
        }
        else
        {
            // PlaySoundLoop reads fadeDuration, so it is set first.
            audioEventBehaviour.fadeDuration = 1f;
            audioEventBehaviour.PlaySoundLoop(sound);
        }
    }

    public void OnDisable()
    {
        // Stopping needs a looped sound and a completed Start, so it pairs with the PlaySoundLoop
        // call above.
        if (sound == null || !isLooping || !isSystemInitialized)
        {
            return;
        }

        audioEventBehaviour.StopSoundLooped(sound);
    }
}
