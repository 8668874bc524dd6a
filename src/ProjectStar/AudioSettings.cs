/*
 * Holds the base and ambience clips for an audio setup and switches playback between two sources
 * with fades. Play fades both sources out, then restarts the base clip from time zero on the first
 * source. PlayAmbience does the same fade out and restart on one source. The fade durations and
 * the current clip and source are runtime properties that subclasses can work with through the
 * virtual methods.
 */
using UnityEngine;

namespace ProjectStar
{
    [CreateAssetMenu(menuName = "Project Star/Audio/AudioSettings", fileName = "Assets/_ProjectStar/Data/Audio/Settings/NewAudioSettings")]
    [System.Serializable]
    public class AudioSettings : ScriptableObject
    {
        public SoundData baseAudio;
        public SoundData ambienceAudio;
        public AudioFilter filter;
        public SoundData currAudioToBePlayed { get; set; }
        public AudioSource currPlayingSource { get; set; }

        public bool isBaseAudioPlaying { get; set; }
        public float fadeOutDuration { get; set; }
        public float fadeInDuration { get; set; }
        public bool randomizeStartingTime;

        public virtual void Reset() { }

        public virtual void Play(AudioSource source, AudioSource otherSource)
        {
            if (!baseAudio)
                return;

            isBaseAudioPlaying = true;
            currAudioToBePlayed = baseAudio;

            // isBaseAudioPlaying was set true just above, so the active source is always source
            // and otherSource is only faded out.
            AudioSource activeAudioSource = isBaseAudioPlaying ? source : otherSource;
            AudioSource connectedAudioSource = isBaseAudioPlaying ? otherSource : source;

            currPlayingSource = activeAudioSource;

            AudioHelper.FadeAudio(connectedAudioSource, 0, fadeOutDuration);
            // The restart runs in the fade completion callback and reads currPlayingSource and
            // currAudioToBePlayed at that moment. Another call that changes them before the fade
            // ends changes what gets played.
            AudioHelper.FadeAudio(activeAudioSource, 0, fadeOutDuration, () =>
            {
                currPlayingSource.time = 0;
                AudioHelper.PlayMusic(currPlayingSource, currAudioToBePlayed, true, fadeInDuration, randomizeStartingTime);
            });
        }

        public virtual void PlayAmbience(AudioSource source)
        {
            if (!ambienceAudio) return;
            PlayNextAudio(source, ambienceAudio);
        }

        protected void PlayNextAudio(AudioSource source, SoundData audio)
        {
            // Unlike Play, this path never randomizes the starting time and updates none of the
            // current clip or source properties.
            AudioHelper.FadeAudio(source, 0, fadeOutDuration, () =>
            {
                source.time = 0;
                AudioHelper.PlayMusic(source, audio, true, fadeInDuration, false);
            });
        }
    }
}
