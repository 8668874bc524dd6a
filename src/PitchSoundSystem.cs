/*
 * Each frame, applies every PitchAudio command to a playing looped sound. A command matches the
 * first non-destroyed entity that has Loop and Sound, the same owner id and the same SoundData.
 * Only that entity's source gets the new pitch. Every command is then flagged destroyed whether or
 * not a match was found, so an unmatched command is dropped.
 */
using Entitas;

public class PitchSoundSystem : IExecuteSystem
{
    private AudioContext audioContext;
    private IGroup<AudioEntity> pitchCommandEntities;
    private IGroup<AudioEntity> playingEntities;

    public PitchSoundSystem(Contexts contexts)
    {
        audioContext = contexts.audio;

        playingEntities = contexts.audio.GetGroup(
            AudioMatcher.AllOf(AudioMatcher.Loop,
                AudioMatcher.Sound));

        pitchCommandEntities = contexts.audio.GetGroup(
            AudioMatcher.AllOf(
                AudioMatcher.PitchAudio
            )
        );
    }

    public void Execute()
    {
        foreach (var e in pitchCommandEntities)
        {
            foreach (var a in playingEntities)
            {
                if (a.isDestroyed) continue;
                var playingSoundData = a.soundData.value;
                var queueEntityID = e.playingAudioEntity.playedEntityID;
                var audioEntityID = a.playingAudioEntity.playedEntityID;


                bool isSameEntity = queueEntityID == audioEntityID;
                // Compares the SoundData objects with ==, not their contents.
                bool isSameSoundData = e.soundData.value == playingSoundData;

                if (!isSameEntity || !isSameSoundData) continue;
                
                AudioHelper.PitchAudio(a.audioSource.value, e.pitchAudio.value);
                break;


            }

            e.isDestroyed = true;
            
        }
    }
}
