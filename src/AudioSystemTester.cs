/*
 * Exposes test entry points that forward sound, music and ambience requests to the shared audio
 * context. Music and ambience requests go through PlayAudio: Push adds the given settings, and Pop
 * is called with null settings. The two stop methods call StopAudio for their audio type and pass
 * on the given fade duration. Each method is a single call on Contexts.sharedInstance, so nothing
 * here keeps state between calls.
 */
using UnityEngine;
using Input = UnityEngine.Input;
using AudioSettings = ProjectStar.AudioSettings;

public class AudioSystemTester : MonoBehaviour
    { 
        public void PlaySound(SoundData data, bool loop = false)
        {
            Contexts.sharedInstance.audio.PlaySound(data);
        }

        public void PlayMusic(AudioSettings data, bool playFromStart = true, float fadeDuration = 0.5f)
        {
            Contexts.sharedInstance.audio.PlayAudio(AudioCommand.Push, AudioType.Music, data);
        }
        
        public void PlayAmbience(AudioSettings data, bool playFromStart = true, float fadeDuration = 0.5f)
        {
            Contexts.sharedInstance.audio.PlayAudio(AudioCommand.Push, AudioType.Ambience, data);
        }
        
        public void PopMusicTest(float fadeDuration = 0.5f, bool playFromStart = true)
        {
            Contexts.sharedInstance.audio.PlayAudio(AudioCommand.Pop, AudioType.Music, null);
        }
        
        public void PopAmbienceTest(float fadeDuration = 0.5f)
        {
            Contexts.sharedInstance.audio.PlayAudio(AudioCommand.Pop, AudioType.Ambience, null);
        }

        public void StopMusic(float fadeDuration = 0.5f)
        {
            // Only the stop calls pass fadeDuration through to the context.
            Contexts.sharedInstance.audio.StopAudio(AudioType.Music, fadeDuration);
        }
        
        public void StopAmbience(float fadeDuration = 0.5f)
        {
            Contexts.sharedInstance.audio.StopAudio(AudioType.Ambience, fadeDuration);
        }
    }
