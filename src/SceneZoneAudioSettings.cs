/*
 * Zone audio settings that switch between the inherited base audio and an optional ship audio
 * using two AudioSources. SwapCurrentPlayingAudio flips the isBaseAudioPlaying flag and the
 * pending track. Swap then starts the chosen track on the other source at the old source's
 * position and crossfades. SwapSilently does the same switch without a fade and keeps the
 * receiving source's volume. SwapImmediate fades both sources out and restarts the ship audio from
 * the start. Base audio always plays on source and ship audio on otherSource, so callers must pass
 * the two sources in the same order each time.
 */
using DG.Tweening;
using System;
using UnityEngine;

[Serializable]
[CreateAssetMenu(menuName = "Project Star/Audio/" + nameof(SceneZoneAudioSettings), fileName = "Assets/_ProjectStar/Data/Audio/Settings/New" + nameof(SceneZoneAudioSettings))]
public class SceneZoneAudioSettings : ProjectStar.AudioSettings, ISwappableAudio
{
    public float swapDuration = 1;

    public SoundData shipAudio;

    public bool useSpecificAudioIndex;

    private bool SwapCurrentPlayingAudio()
    {
        // If there's no alt audio, there can't be any swaps
        if (shipAudio == null) return false;
        // Every successful call flips between the two tracks; with no ship audio the flag never
        // changes.
        isBaseAudioPlaying = !isBaseAudioPlaying;
        currAudioToBePlayed = isBaseAudioPlaying ? baseAudio : shipAudio;

        return true;
    }

    public void Swap(AudioSource source, AudioSource otherSource)
    {
        if (SwapCurrentPlayingAudio())
        {
            float currSourceTime = 0;
            AudioSource fromSource = source;
            AudioSource toSource = otherSource;

            if (isBaseAudioPlaying == false)
            {
                currSourceTime = source.time;
                // With useSpecificAudioIndex, the ship track plays the list index the base track
                // last used, so the ship list needs at least that many entries. Otherwise the ship
                // track picks an item at random by weight.
                if (useSpecificAudioIndex) shipAudio.Play(source: otherSource, specificIndex: baseAudio.currentSoundItemIndex);
                else shipAudio.Play(source: otherSource);
                toSource = otherSource;
                fromSource = source;
            }
            else
            {
                // Ship audio was playing on otherSource, so its time is the position to carry
                // over.
                currSourceTime = otherSource.time;
                if (useSpecificAudioIndex) baseAudio.Play(source: source, specificIndex: shipAudio.currentSoundItemIndex);
                else baseAudio.Play(source: source);
                toSource = source;
                fromSource = otherSource;
            }

            toSource.time = 0f;

            // The position is carried over only if it fits within the new clip. For example, at 95
            // s into the old track with a 90 s new clip, playback starts at 0.
            if (currSourceTime < toSource.clip.length)
            {
                toSource.time = currSourceTime;
            }

            currPlayingSource = toSource;

            AudioHelper.CrossFadeAudio(fadeOut: fromSource, fadeIn: toSource, fadeDuration: swapDuration);
        }
    }

    public void SwapImmediate(AudioSource source, AudioSource otherSource)
    {
        // This always targets the ship audio, whatever was playing before.
        isBaseAudioPlaying = false;
        currAudioToBePlayed = shipAudio;

        // The flag was just set to false, so toSource is always otherSource and fromSource is
        // always source.
        AudioSource toSource = isBaseAudioPlaying ? source : otherSource;
        AudioSource fromSource = isBaseAudioPlaying ? otherSource : source;

        currPlayingSource = toSource;

        AudioHelper.FadeAudio(
            source: fromSource, 
            volume: 0, 
            fadeDuration: fadeOutDuration, 
            onCompleteCallback: null, 
            waitTillCompleted: false);

        // otherSource is also faded to silence. Once that fade completes, the ship track restarts
        // from the beginning on it with a fade-in.
        AudioHelper.FadeAudio(
            source: toSource, 
            volume: 0, 
            fadeDuration: fadeOutDuration, 
            onCompleteCallback: delegate 
            {
            currPlayingSource.time = 0;
            AudioHelper.PlayMusic(
                source: currPlayingSource,
                music: currAudioToBePlayed,
                playFromStart: true,
                fadeDuration: fadeInDuration,
                randomizeStartTime: false);
        }, 
            waitTillCompleted: false);
    }

    public void SwapSilently(AudioSource source, AudioSource otherSource)
    {
        if (SwapCurrentPlayingAudio())
        {
            float currSourceTime = 0;
            AudioSource toSource = otherSource;

            if (isBaseAudioPlaying == false)
            {
                currSourceTime = source.time;
                // otherSource's current volume is saved because Play sets the volume from the
                // chosen item; it is restored afterwards.
                var currVol = otherSource.volume;
                shipAudio.Play(otherSource);
                toSource = otherSource;
                toSource.volume = currVol;
            }
            else
            {
                currSourceTime = otherSource.time;
                var currVol = source.volume;
                baseAudio.Play(source);
                toSource = source;
                toSource.volume = currVol;
            }

            toSource.time = 0f;

            if (currSourceTime < toSource.clip.length)
            {
                toSource.time = currSourceTime;
            }

            currPlayingSource = toSource;
        }
    }
}
