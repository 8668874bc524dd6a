/*
 * Declares the components of the audio context in three groups: unique singletons, input
 * components fed from outside, and internal ones that the audio systems process. Components with
 * no fields act as flags. Value components carry the mixer, priority, queues, stacks, sources and
 * levels that the systems read. The four volume components share one float by deriving from
 * VolumeComponent. Primary entity indexes on the source id and the stack id let systems fetch an
 * entity by that key.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using ProjectStar;
using System;
using UnityEngine;
using UnityEngine.Audio;
using ProjectStar.Audio;

[Audio] public class PositionalComponent : IComponent { }

#region Unique
/* These audio components can be only one instance */

[Audio, Unique] public class OverrideMusicComponent : IComponent { }
[Audio, Unique] public class OverrideAmbienceComponent : IComponent { }
[Audio, Unique] public class PersistCurrentMusicComponent : IComponent { }
[Audio, Unique] public class AudioListeningRadiusComponent : IComponent { public float value; }
/// <summary>
/// FilterAudioSystem transitions to defaultFilter when its filter stack is empty or has a null top.
/// </summary>
[Audio, Unique] public class AudioMixerComponent : IComponent
{
    public AudioMixer audioMixer;
    public AudioMixerSnapshot defaultFilter;
}
[Audio, Unique] public class AudioPriorityComponent : IComponent { public AudioPriority value; }
[Audio, Unique] public class AudioQueuedMusicComponent : IComponent { public AudioQueuedMusic value; }
[Audio, Unique] public class AudioQueuedSoundsComponent : IComponent { public AudioQueuedSounds value; }

#endregion


#region Input
/* These audio components are used for feeding data into the audio system. */

[Audio, Input] public class AudioSourceComponent : IComponent { public AudioSource value; }
/// <summary>
/// InitializeAudioSystem assigns these ids to its pooled sources, and FadeAudioSystem looks sources
/// up by them.
/// </summary>
[Audio, Input] public class AudioSourceIdComponent : IComponent { [PrimaryEntityIndex] public uint value; }

/// <summary>
/// Marked for both the Audio and Game contexts, so either context's entities can carry a fade
/// length.
/// </summary>
[Audio, Input, Game] public class FadeDurationComponent : IComponent { public float value; }

#endregion

#region Internal

/* This audio components might go through processing in the audio system */

[Audio]
public class AudioStackComponent : IComponent
{
    /// <summary>
    /// InitializeAudioSystem sets this from the AudioType value, one stack for music and one for
    /// ambience.
    /// </summary>
    [PrimaryEntityIndex] public uint stackID;
    public AudioStack value;
}

[Audio]
public class SoundDataComponent : IComponent
{
    public SoundData value;
}

[Audio]
public class VolumeComponent : IComponent
{
    /// <summary>
    /// Range only limits the inspector; AdjustAudioVolumeSystem clamps low values itself at
    /// runtime.
    /// </summary>
    [Range(0.0001f, 1f)] public float value;
}
[Audio, Unique] public class AmbienceVolumeComponent : VolumeComponent { }
[Audio, Unique] public class MusicVolumeComponent : VolumeComponent { }
[Audio, Unique] public class SoundVolumeComponent : VolumeComponent { }
[Audio, Unique] public class MasterVolumeComponent : VolumeComponent { }

#endregion
