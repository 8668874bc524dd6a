/*
 * Fades the current zone's music and ambience with the chosen transition over playDuration, then
 * invokes the completion callback after the same delay through a DOTween delayed call.
 */
using System;
using DG.Tweening;
namespace ProjectStar
{
    [Serializable]
    public class FadeAudioEffect : ScreenEffectBase
    {
        public FadeTransition fadeTransition;

        public override void Play(System.Action completionCallback)
        {
            // Calls completionCallback at once when there is no zone or no audio
            // settings, and after playDuration on the success path.
            if (!Contexts.sharedInstance.world.hasCurrentSceneZoneVisual)
            {
                completionCallback?.Invoke();
                return;
            }
            AudioSettings zoneAudioSettings = Contexts.sharedInstance.world.currentSceneZoneVisual.data.zoneAudioSettings;
            if (zoneAudioSettings == null)
            {
                completionCallback?.Invoke();
                return;
            }
            // Both tracks share the same duration and a trailing argument of 0.
            Contexts.sharedInstance.audio.FadeAudio(fadeTransition, AudioType.Music, zoneAudioSettings.baseAudio, playDuration, 0.0f);
            Contexts.sharedInstance.audio.FadeAudio(fadeTransition, AudioType.Ambience, zoneAudioSettings.ambienceAudio, playDuration, 0.0f);
            // This timer only waits playDuration and does not track the fades. It has no ID, so
            // DOTween.Kill(ID) does not cancel it.
            DOVirtual.DelayedCall(playDuration, () => completionCallback?.Invoke());
        }
    }
}
