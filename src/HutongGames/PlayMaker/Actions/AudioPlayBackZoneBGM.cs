/*
 * Returns the music to the current scene zone's own track and lowers the audio priority from Quest
 * to Normal. OnEnter fades with fadeDuration; a fast-forward skips the fade and runs only when
 * isPlayedFastForwarded is set.
 */
namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Custom - Audio")]
    [Note("Is Played Fast Forwarded - Tick if want this action to play back zone bgm when quest is fast forwarded.")]
    public class AudioPlayBackZoneBGM : FsmStateAction, IActionFastForwardable
    {
        public float fadeDuration;
        public bool isPlayedFastForwarded = false;

        public override void OnEnter()
        {
            PlayBackZoneBGM(fadeDuration);

            Finish();
        }


        public void OnFastForward(QuestBehaviour quest)
        {
            if (isPlayedFastForwarded)
            {
                PlayBackZoneBGM(0.0f);
            }
        }

        /// <summary>
        /// Both entry points share this path, and only the fade-out time passed to PlayAudio
        /// differs. The fade-in is fixed at 0.5 seconds, and the status update always uses the
        /// fadeDuration field.
        /// </summary>
        private void PlayBackZoneBGM(float _fadeDuration)
        {
            AudioContext ctx = Contexts.sharedInstance.audio;
            var settings = Contexts.sharedInstance.world.currentSceneZoneVisual.data.zoneAudioSettings;

            ctx.PlayAudio(AudioCommand.Set, AudioType.Music, settings, _fadeDuration, 0.5f);
            ctx.UpdateCurrentAudioStatus(AudioType.Music, fadeDuration);
            ctx.isOverrideMusic = true;
            // Clears the Quest bit first, then sets Normal, so other priority bits survive.
            ctx.audioPriority.value &= ~AudioPriority.Quest;
            ctx.audioPriority.value |= AudioPriority.Normal;
        }
    }
}
