/*
 * Reacts to audio command entities by applying Push, Pop, Set or Reset to the audio stack for each
 * command's type, destroying each command, and then refreshing music from stack 0. The refresh
 * compares the top of the stack with a remembered settings handle, so base and ambience clips
 * restart only when they change or an override flag is set. Scene change notifications control
 * playback: playing is allowed only during outro statuses, and outro start can force overrides
 * before issuing a music Set. Reset clears the override flags after each completed refresh.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using AudioSettings = ProjectStar.AudioSettings;

public sealed class ProcessAudioCommandSystem : ReactiveSystem<AudioEntity>,
    IInitializeSystem,
    ISceneChangeStatusListener, ITearDownSystem
{
    private readonly AudioContext audioContext;
    private readonly FrameworkContext frameworkContext;
    private AudioStack audioStack;
    /// <summary>
    /// Scratch settings recording the last base and ambience clips started. It is created in the
    /// constructor and compared with the stack top to decide whether to restart playback.
    /// </summary>
    private AudioSettings prevAudioSettings;
    /// <summary>
    /// When this is false, ProcessAudioStack returns before playing. It also skips Reset, so the
    /// override flags stay set until a later refresh gets through.
    /// </summary>
    private bool ableToPlayAudio;

    public ProcessAudioCommandSystem(Contexts contexts) : base(contexts.audio)
    {
        this.audioContext = contexts.audio;
        this.frameworkContext = contexts.framework;
        this.prevAudioSettings = ScriptableObject.CreateInstance<AudioSettings>();
        // Starts with playback allowed and both override flags cleared.
        this.Reset();
    }

    protected override bool Filter(AudioEntity entity)
    {
        return entity.hasAudioCommand;
    }

    protected override ICollector<AudioEntity> GetTrigger(IContext<AudioEntity> context)
    {
        return context.CreateCollector(AudioMatcher.AudioCommand);
    }

    public void Initialize()
    {
        // If no scene command owner entity exists at this point, no listener is registered.
        frameworkContext.sceneCommandOwnerEntity?.AddSceneChangeStatusListener(this);
    }

    public void TearDown() =>
        frameworkContext.sceneCommandOwnerEntity?.RemoveSceneChangeStatusListener(this, true);

    protected override void Execute(List<AudioEntity> entities)
    {
        foreach (var entity in entities)
        {
            var command = entity.audioCommand;
            // The command type, cast to uint, selects the stack entity, and the lookup is
            // dereferenced without a check.
            var audioStack = audioContext.GetEntityWithAudioStack((uint) command.type).audioStack.value;
            var affectedAudio = command.audioToPlay;

            // A command with no audio is destroyed without touching the stack. This also protects
            // the Pop branch, which reads audioToPlay's fadeOutDuration.
            if (affectedAudio == null)
            {
                entity.isDestroyed = true;
                continue;
            }

            switch (command.command)
            {
                case AudioCommand.Push:
                    // The fades are copied from the command onto the settings before pushing, so
                    // the settings carry them when they are later played.
                    affectedAudio.fadeOutDuration = command.fadeOutDuration;
                    affectedAudio.fadeInDuration  = command.fadeInDuration;
                    audioStack.Push(command.audioToPlay);
                    break;
                case AudioCommand.Pop:
                    if (audioStack.Count > 0)
                    {
                        audioStack.Pop();
                        // Popping the last entry stops that type's audio using the command audio's
                        // fade-out. If entries remain, the newly exposed top is Reset so the
                        // refresh at the end of Execute uses it.
                        if (audioStack.Count <= 0)
                        {
                            audioContext.StopAudio(command.type, command.audioToPlay.fadeOutDuration);
                        }
                        else
                        {
                            var nextAudio = audioStack.Peek();
                            nextAudio.Reset();
                        }
                    }

                    break;
                case AudioCommand.Set:
                    // Set replaces the top entry. On an empty stack it just pushes. Otherwise it
                    // pops first, so the depth is unchanged; for example, depth 2 becomes 1 and
                    // then 2 again.
                    if (audioStack.Count <= 0)
                    {
                        affectedAudio.fadeOutDuration = command.fadeOutDuration;
                        affectedAudio.fadeInDuration  = command.fadeInDuration;
                        audioStack.Push(command.audioToPlay);
                    }
                    else
                    {
                        audioStack.Pop();
                        affectedAudio.fadeOutDuration = command.fadeOutDuration;
                        affectedAudio.fadeInDuration  = command.fadeInDuration;
                        audioStack.Push(command.audioToPlay);
                    }
                    break;
                case AudioCommand.Reset:
                    if (audioStack.Count > 0)
                    {
                        var head = audioStack.Peek();
                        head.Reset();
                    }

                    break;
            }
            
            // Every handled command is flagged destroyed, just as on the null-audio path.
            entity.isDestroyed = true;
        }

        // Only stack 0 is refreshed, once per batch, after all commands have been applied.
        ProcessAudioStack(0, ref prevAudioSettings); //Process Music
    }

    /// <summary>
    /// stackID is also the base source ID, and the next two IDs are the blend and ambience sources.
    /// For stack 0 these are sources 0, 1 and 2. handle is passed by ref so the clips started are
    /// remembered.
    /// </summary>
    private void ProcessAudioStack(uint stackID, ref AudioSettings handle)
    {
        // This assigns the shared field that OnSceneChangeStatus also overwrites.
        audioStack = audioContext.GetEntityWithAudioStack(stackID).audioStack.value;

        if (audioStack.Count <= 0)
        {
            return;
        }

        var settings = audioStack.Peek();
        if (settings == null || !ableToPlayAudio)
        {
            return;
        }

        var baseAudioSource = audioContext.GetEntityWithAudioSourceId(stackID).audioSource.value;
        var blendAudioSource =
            audioContext.GetEntityWithAudioSourceId(++stackID).audioSource.value;
        var ambienceAudioSource =
            audioContext.GetEntityWithAudioSourceId(++stackID).audioSource.value;

        // A clip is restarted when it differs from the last one started or when an override flag
        // forces it.
        var shouldSwapAudio =
            handle.baseAudio != settings.baseAudio ||
            audioContext.isOverrideMusic; //Check prev and current audio settings and override if true, mainly used for transition reset
        var shouldSwapAmbience =
            handle.ambienceAudio != settings.ambienceAudio ||
            audioContext.isOverrideAmbience;

        // The non-short-circuit & evaluates both operands, which gives the same result as && for
        // these bools.
        if (settings.baseAudio != null & shouldSwapAudio)
        {
            // The clip is recorded before playing, so a later refresh with the same top does not
            // restart it.
            handle.baseAudio = settings.baseAudio;
            settings.Play(baseAudioSource, blendAudioSource);
        }

        if (settings.ambienceAudio != null & shouldSwapAmbience)
        {
            handle.ambienceAudio = settings.ambienceAudio;
            settings.PlayAmbience(ambienceAudioSource);
        }

        // The filter is applied on every completed refresh, even when no clip changed.
        audioContext.ApplyAudioFilter(AudioCommand.Set, settings.filter);
        // Clearing the overrides here means a forced restart lasts for exactly one completed
        // refresh.
        this.Reset();
    }

    private void Reset()
    {
        ableToPlayAudio               = true;
        audioContext.isOverrideMusic   = false;
        audioContext.isOverrideAmbience = false;
    }

    public void OnSceneChangeStatus(FrameworkEntity entity, SceneChangeStatus status)
    {
        // Playback is allowed only when the status contains an outro start or outro end flag; any
        // other status disables it.
        ableToPlayAudio =
            status.HasFlag(SceneChangeStatus.TransitOutroStart) ||
            status.HasFlag(SceneChangeStatus.TransitOutroEnd);
        
        // The switch matches exact values, so a status with combined flags hits no case.
        switch (status)
        {
            case SceneChangeStatus.TransitIntroEnd:
            {
                // Priority is reset to None unless current music should persist. The queued music
                // is cleared either way.
                if (!audioContext.isPersistCurrentMusic)
                { 
                    audioContext.audioPriority.value = AudioPriority.None;
                }
                audioContext.audioQueuedMusic.value.Clear();
                break;
            }
            case SceneChangeStatus.TransitOutroStart:
            {
                // Music
                audioStack = audioContext.GetEntityWithAudioStack(0).audioStack.value;

                if (audioStack.Count <= 0)
                {
                    return;
                }

                var settings = audioStack.Peek();
                
                if (settings == null)
                {
                    return;
                }

                var baseAudioSource  = audioContext.GetEntityWithAudioSourceId(0);
                // Source 2 is the one ProcessAudioStack uses for ambience on stack 0.
                var blendAudioSource = audioContext.GetEntityWithAudioSourceId(2);

                // If a clip is missing or its source is silent, the next refresh is forced to
                // restart it even if it matches prevAudioSettings.
                if (settings.baseAudio == null || !baseAudioSource.audioSource.value.isPlaying)
                {
                    audioContext.isOverrideMusic = true;
                }

                if (settings.ambienceAudio == null || !blendAudioSource.audioSource.value.isPlaying)
                {
                    audioContext.isOverrideAmbience = true;
                }

                // Issues a music Set with null settings and 0.1 s fades, followed by a status
                // update using the same fade.
                audioContext.PlayAudio(AudioCommand.Set, AudioType.Music, null, 0.1f, 0.1f);
                
                audioContext.UpdateCurrentAudioStatus(AudioType.Music, 0.1f);

                break;
            }
        }
    }
}
