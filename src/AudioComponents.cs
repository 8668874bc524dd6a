/*
 * Entitas components for the Audio context, each either a flag or a small payload, that together
 * describe one audio request or one playing sound; the helpers in AudioContextExtensions build
 * entities that combine them, such as a stop request carrying StopSound, PlayingAudioEntity and
 * SoundData.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Audio]
public class SwapAudioComponent : IComponent
{
    public bool immediateSwap;
}

[Audio]
public class AudioTypeComponent : IComponent
{
    public AudioType value;
}

[Audio]
public class StopAudioComponent : IComponent { }

[Audio]
public class StopSoundComponent : IComponent { }

[Audio]
[Input]
public class PlayingAudioEntityComponent : IComponent
{
    /// <summary>
    /// Id of the entity a sound is attached to; stop and pitch requests carry the same id to name
    /// the sound they refer to.
    /// </summary>
    public int playedEntityID;
}

[Audio]
public class CheckAudioStatus : IComponent { }

[Audio]
public class FadeAudioComponent : IComponent
{
    public FadeTransition fadeTransition;
}

[Audio]
public class DelayAudioComponent : IComponent 
{
    public float value; // delayDuration
}

[Audio]
public class PitchAudioComponent : IComponent 
{
    public float value;
}

[Audio]
public class FilterAudioComponent : IComponent
{
    public AudioCommand command;
    public ProjectStar.AudioFilter filter;
}

[Audio]
public class ProximityCheckComponent : IComponent
{
    public Transform target;
}

/// <summary>
/// Unique: the context can hold at most one entity with a blend component.
/// </summary>
[Audio]
[Unique]
public class BlendAudioComponent : IComponent
{
    public float blendDuration;
}

/// <summary>
/// Stack & Filter stack part
/// </summary>
[Audio]
public class AudioCommandComponent : IComponent 
{
    public ProjectStar.AudioSettings audioToPlay;
    public AudioCommand command;
    public AudioType type;
    public float fadeOutDuration;
	public float fadeInDuration;
}

[Audio]
[Unique]
public class AudioFilterStackComponent : IComponent
{
    public AudioFilterStack value;
}

[Audio]
public class SoundComponent : IComponent {}

[Audio]
public class MusicComponent : IComponent {}

[Audio]
public class AmbienceComponent : IComponent {}

[Audio]
public class LoopComponent : IComponent{}
