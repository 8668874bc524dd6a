using UnityEngine;

public static class AudioSourceExtension
{
    public static bool IsPaused(this AudioSource source)
    {
        // A paused source keeps a non-zero time, while a finished or swapped one resets to 0.
        bool hasClipPlaying = source.time > 0f && source.time <= source.clip.length; // if audio is pause then time won't reset to 0
        return !source.isPlaying && hasClipPlaying; // audio pauses if gamepause else audio swapped/time = 0 = end of clip
    }

    public static bool IsActivePlaying(this AudioSource source)
    {
        // Virtual voices count as not in use, so their sources can be reused.
        return source.isPlaying && !source.isVirtual;
    }

    public static bool IsInUse(this AudioSource source)
    {
        return source.IsPaused() || source.IsActivePlaying();
    }

    public static void Reset(this AudioSource source)
    {
        source.loop = false;
        source.priority = (int)(AudioHelper.SoundPriority.Default);
        source.Stop();
    }
}
