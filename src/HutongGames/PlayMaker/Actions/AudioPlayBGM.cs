/*
 * Plays a chosen music track with no fade, marks the music as a quest override and finishes at
 * once. The same PlayBGM path runs when the quest is fast-forwarded, but only if
 * isPlayedFastForwarded is set. With no track assigned, OnEnter just finishes.
 */
using UnityEngine;
using ProjectStar;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Custom - Audio")]
    [Note("Is Played Fast Forwarded - Tick if want this action to play this bgm when quest is fast forwarded.\n" +
          "Is Persist Between Scenes - Tick if want this action to continue this BGM between scenes")]
    public class AudioPlayBGM : FsmStateAction, IActionFastForwardable
    {
        public SoundData audio;
        public bool isPlayedFastForwarded;
        public bool isPersistBetweenScenes;

        public override void Reset()
        {
            audio = null;
            isPlayedFastForwarded = false;
            isPersistBetweenScenes = false;
        }

        public override void OnEnter()
        {
            if (audio == null)
            {
                Finish();
                return;
            }

            PlayBGM();

            Finish();
        }

        /// <summary>
        /// Called when the quest is skipped ahead, so the music a fast-forwarded quest ends on
        /// still matches this action.
        /// </summary>
        public void OnFastForward(QuestBehaviour quest)
        {
            if (isPlayedFastForwarded)
            {
                PlayBGM();
            }
        }

        private void PlayBGM()
        {
            // A fresh AudioSettings object carrying just the base track and zero fades is passed
            // to PlayAudio.
            ProjectStar.AudioSettings settings = ScriptableObject.CreateInstance<ProjectStar.AudioSettings>();

            settings.baseAudio = audio;
            settings.fadeOutDuration = 0.0f;
            settings.fadeInDuration = 0.0f;

            AudioContext ctx = Contexts.sharedInstance.audio;
            ctx.PlayAudio(AudioCommand.Set, AudioType.Music, settings, settings.fadeOutDuration, settings.fadeInDuration);
            // Marks the music as overridden and adds the Quest priority flag without clearing the
            // other flags.
            ctx.isOverrideMusic = true;
            ctx.audioPriority.value |= AudioPriority.Quest;

            // - Persist between scenes.
            ctx.isPersistCurrentMusic = isPersistBetweenScenes;
        }

    }


}
