/*
 * Lets a scene object play one-shot and looped sounds through the shared audio context, placing
 * them at the linked game entity's position when a link exists. For a loop it records an owner id:
 * the game entity's id, or a new number from a static counter when there is no link.
 * StopSoundLooped reuses that id, so PlaySoundLoop must run before it.
 */
using Entitas.Unity;
using UnityEngine;

public class AudioEventBehaviour : MonoBehaviour
{
    [Header("Debug, Internal Use Only")] internal static int customEntityID = int.MinValue;
    private int linkedEntityID;

    public void PlaySound(SoundData sound)
    {
        var gameEntityLink = gameObject.GetEntityLink();
        var pos = transform.position;
        if (gameEntityLink != null)
        {
            pos = (gameEntityLink.entity as GameEntity).transform.value.position;
        }
        
        Contexts.sharedInstance.audio.PlaySound(sound, pos, Mathf.Infinity);
    }

    public void PlaySoundLoop(SoundData sound)
    {
        var gameEntityLink = gameObject.GetEntityLink();
        var pos = transform.position;
        if (gameEntityLink != null)
        {
            var gameEntity = gameEntityLink.entity as GameEntity;
            linkedEntityID = gameEntity.id.value;
            pos = gameEntity.transform.value.position;
        }
        else
        {
            // Each unlinked object takes a fresh value from the counter, so each one's loop is
            // stopped by its own id.
            linkedEntityID = --customEntityID;
        }

        // fadeDuration must be set before this call; SpawnSFX sets it to 1 second.
        Contexts.sharedInstance.audio.PlaySoundLooped(linkedEntityID, sound, pos, fadeDuration);
    }

    public void StopSoundLooped(SoundData sound)
    {
        Contexts.sharedInstance.audio.StopSound(linkedEntityID, sound, 0.5f);
    }

    public float fadeDuration { get; set; }
}
