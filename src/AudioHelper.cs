/*
 * Static audio utilities built on Unity AudioSource and DOTween: playback helpers configure a
 * source, start it and drive its volume with unscaled-time fades, while a shared buffer of audio
 * entities supplies free sources for sounds. Each start or fade first kills tweens already running
 * on the source, so a newer request cancels an older fade. Proximity helpers measure distance on
 * the x/z plane only.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public static class AudioHelper
{
    /// <summary>
    /// Unity treats lower priority numbers as more important, so JustPlayed (126) outranks Looped
    /// (127) and Default (128).
    /// </summary>
    public enum SoundPriority
    {
        Default = 128,
        Looped = 127, 
        JustPlayed = 126
    }

    private const int MAX_REAL_VOICES = 32;
    private const int BUFFER_AUDIO_SOURCES = 2;
    /// <summary>
    /// GetNextAvailableAudioSource starts scanning the buffer at this index, so the entries before
    /// it are never handed out as sound sources.
    /// </summary>
    public const int SOUND_AUDIO_SOURCE_START_ID = 4;
    public const int NUMBER_OF_AUDIO_SOURCES = 34; // each type has an audio buffer attached to it

    public static List<AudioEntity> buffer = new List<AudioEntity>(NUMBER_OF_AUDIO_SOURCES);
    public const float CULL_TIME_LIMIT = 0.05f; // 1/20 or 3 frames before reaching end of instance = abs max, cull top priority
    public const float CULL_TIME_FADE = 0.2f; // Below 0.05f & above 0.2f will lerp cull out (decrease volume till 0.05f != Cull)

    public const string masterMixerVolume       ="MasterVolume";
    public const string musicGroupVolume        = "MusicVolume";
    public const string ambienceGroupVolume     = "AmbienceVolume";
    public const string soundGroupVolume        = "SoundVolume";

    public const float AUDIO_SLIDER_MIN = 0.0001f; // math.log10(0.001f) i.e. if slider value is 0.0001 & D(b) = 20 * log10(value) = -80db

    public static void InitStaticFields() 
    {
    }

    public static void PlayMusic(AudioSource source, SoundData music, bool playFromStart = true, float fadeDuration = 0f, bool randomizeStartTime = false) 
    { 
        source.loop = true;
        source.ignoreListenerPause = true; // don't pause music
        
        if (!playFromStart) 
        {
            double time = source.time;
        }

        music?.Play(source);

        if (randomizeStartTime) 
        {
            source.time = UnityEngine.Random.Range(0f, source.clip.length);
        }

        // The target volume is read after music.Play, then the source is silenced and faded back
        // up to it; with the default fadeDuration of 0 the fade completes immediately.
        float finalVolume = source.volume;
        source.volume = 0f;
        FadeAudio(source, finalVolume, fadeDuration); // play at higher volume
    }

    public static void PlaySound(
        AudioSource source, 
        SoundData sound, 
        bool loop = false, 
        float delayDuration = float.PositiveInfinity, 
        float fadeDuration = float.PositiveInfinity) 
    {
        // Killing tweens first keeps an older fade, including StopAudio's stop-on-complete
        // callback, from acting on the new playback.
        source.DOKill();
        source.Stop();
       
        source.loop = loop;
        source.spatialBlend = sound.isPositional ? 0.75f : 0f;
        source.dopplerLevel = (sound.isPositional && sound.isDopplerEffect) && loop ? 1f : 0f;

        source.ignoreListenerPause = sound.isNotToPause;
        source.priority = (int)SoundPriority.JustPlayed;
        sound?.Play(source);

        if (loop) 
        {
            source.time = UnityEngine.Random.Range(0f, source.clip.length);
        }

        // Delay wins over fade: the source starts at once but stays silent for delayDuration, then
        // jumps to its volume with a zero-length fade. Example: delay 1 and fade 0.5 give one
        // silent second, then full volume.
        if(delayDuration > Constants.EPSILON && delayDuration < float.PositiveInfinity)
        {
            float finalVolume = source.volume;
            source.volume = 0f;
            Sequence delayPlayAudio = DOTween.Sequence();
            // delayAudio: play audio after a period of time & fade in after a period of time
            delayPlayAudio.AppendInterval(delayDuration).AppendCallback(() => { AudioHelper.FadeAudio(source, finalVolume, 0f); }).SetUpdate(true);
            delayPlayAudio.Play();
        }
        else if(fadeDuration < float.PositiveInfinity) 
        {
            // fade in audio (no issue with DOTween Fade since we use DOKill)
            float startVolume = source.volume;

            source.volume = 0f;

            FadeAudio(source, startVolume, fadeDuration);
        }
    }

    public static void PitchAudio(AudioSource source, float newPitch) 
    {
        source.pitch = newPitch;
    }

    public static void FadeAudio(AudioSource source, float volume, float fadeDuration = 0.5f, DG.Tweening.TweenCallback onCompleteCallback = null, bool waitTillCompleted = false)
    {
        // When waitTillCompleted is true, running tweens are completed, reaching their end values
        // and firing callbacks, before the new fade starts; otherwise they are dropped.
        source.DOKill(waitTillCompleted);

        if (source != null)
        {
            source.DOFade(volume, fadeDuration).SetUpdate(true).OnComplete(onCompleteCallback);
        }
    }

    /// <summary>
    /// Fades the source to silence over fadeDuration and then stops it.
    /// </summary>
    public static void StopAudio(AudioSource source, float fadeDuration = 0.5f)
    {
        FadeAudio(source, 0f, fadeDuration, () => source.Stop());
    }

    public static void CrossFadeAudio(AudioSource fadeOut, AudioSource fadeIn, float fadeDuration = 0.5f, DG.Tweening.TweenCallback onCompleteCallback = null, bool waitTillCompleted = false)
    {
        fadeOut.loop = true; 
        fadeIn.loop = true;

        float targetVolume = fadeIn.volume;
        fadeIn.volume = 0f;

        // The same callback is attached to both fades, so it runs once per source.
        FadeAudio(fadeIn, targetVolume, fadeDuration, onCompleteCallback, waitTillCompleted);
        FadeAudio(fadeOut, 0f, fadeDuration, onCompleteCallback, waitTillCompleted);
    }

    public static AudioSource GetNextAvailableAudioSource() 
    {
        // Returns the first source from SOUND_AUDIO_SOURCE_START_ID onward that is neither paused
        // nor actively playing; a virtual voice counts as free, and null means every one is busy.
        for (int i = SOUND_AUDIO_SOURCE_START_ID; i < buffer.Count; i++)
        {
            AudioSource source = buffer[i].audioSource.value;
            bool isInUse = AudioSourceExtension.IsInUse(source);

            if (!isInUse)
            {

                return source;
            }
        }

        return null;
    }

    #region Utility Functions

    public static bool IsWithinProximity(Vector3 sourcePos, Vector3 listenerPos, float listeningRadius)
    {
        // Manhattan distance on x and z, ignoring height. Example: source (0,0,0) and listener
        // (3,10,4) give 7, inside a radius of 8.
        float totalDistance = Mathf.Abs(listenerPos.x - sourcePos.x) + Mathf.Abs(listenerPos.z - sourcePos.z);
        return totalDistance < listeningRadius;
    }

    public static float RetrieveSpatialBlending(Vector3 sourcePos, Vector3 listenerPos, float listeningRadius, float minDist)
    {
        float totalDistance = Mathf.Abs(listenerPos.x - sourcePos.x) + Mathf.Abs(listenerPos.z - sourcePos.z);
        // Yields 0 at the source, 1 at the listening radius and more than 1 beyond it.
        totalDistance = (totalDistance / listeningRadius); // most distance = 1f

        return totalDistance;
    }

    public static bool PauseAllAudio 
    {
        get 
        {
            return AudioListener.pause;
        }

        set 
        {
            AudioListener.pause = value;
        }
    }

    public static bool MuteAllAudio 
    {
        get 
        {
            return AudioListener.volume <= 0;
        }

        set 
        {
            // Unmuting sets the listener volume to 1, not to whatever it was before muting.
            AudioListener.volume = value ? 0 : 1;
        }
    }

    #endregion
}
