/*
 * Fades the current scene zone's base music with the chosen transition and duration, then adds the
 * Quest audio priority flag. The action finishes in the same frame. When the zone has no audio
 * settings it does nothing but finish.
 */
namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Custom - Audio")]
    public class AudioFadeZoneBGM : FsmStateAction
    {
        public FadeTransition transition;
        public float fadeDuration;


        public override void OnEnter()
        {
            var zoneAudio = Contexts.sharedInstance.world.currentSceneZoneVisual.data.zoneAudioSettings;

            if (zoneAudio == null)
            {
                Finish();
                return;
            }

            Contexts.sharedInstance.audio.FadeAudio(transition, AudioType.Music, zoneAudio.baseAudio, fadeDuration, 0.0f);
            // The bitwise OR adds Quest and keeps any other priority flags already set.
            Contexts.sharedInstance.audio.audioPriority.value |= AudioPriority.Quest;

            Finish();
        }
    }
}
