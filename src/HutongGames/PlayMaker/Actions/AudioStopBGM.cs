/*
 * Stops the music, adds the Quest priority flag and sets whether that stop carries across scenes.
 * OnEnter uses the configured fade; a fast-forward stops without a fade and only when
 * isPlayedFastForwarded is set.
 */
using ProjectStar;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Custom - Audio")]
    [Note("Is Played Fast Forwarded - Tick if want this action to stop bgm when quest is fast forwarded.\n" +
          "Is Persist Between Scenes - Tick if want this action to stop bgm, even between scenes")]
    public class AudioStopBGM : FsmStateAction, IActionFastForwardable
    {
        public float fadeOutDuration = 0.5f;
        public bool isPlayedFastForwarded;
        public bool isPersistBetweenScenes;

        /// <summary>
        /// Reset gives a zero fade, unlike the 0.5-second field default.
        /// </summary>
        public override void Reset()
        {
            fadeOutDuration = 0.0f;
            isPlayedFastForwarded = false;
            isPersistBetweenScenes = false;
        }

        public override void OnEnter()
        {
            StopBGM(fadeOutDuration);
            Finish();
        }

        public void OnFastForward(QuestBehaviour quest)
        {
            if (isPlayedFastForwarded)
            {
                StopBGM(0.0f);
            }
        }

        private void StopBGM(float _fadeDuration)
        {
            AudioContext ctx = Contexts.sharedInstance.audio;
            ctx.StopAudio(AudioType.Music, _fadeDuration);
            // Adds Quest to the existing priority bits instead of replacing them.
            ctx.audioPriority.value |= AudioPriority.Quest;
            // Overwritten on each call, so the last action to run decides whether music persists
            // across scenes.
            ctx.isPersistCurrentMusic = isPersistBetweenScenes;
        }
    }

}
