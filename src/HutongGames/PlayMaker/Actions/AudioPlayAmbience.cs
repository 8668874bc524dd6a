/*
 * Switches to a given ambience sound with no fade and marks the ambience as overridden, then
 * finishes at once. With no sound assigned it just finishes.
 */
using UnityEngine;
using ProjectStar;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Custom - Audio")]
    public class AudioPlayAmbience : FsmStateAction
    {
        public SoundData audio;

        public override void Reset()
        {
            audio = null;
        }

        public override void OnEnter()
        {
            if (audio == null)
            {
                Finish();
                return;
            }

            // A new settings object is created on each entry; only ambienceAudio and the zero fade
            // times are filled in.
            ProjectStar.AudioSettings settings = ScriptableObject.CreateInstance<ProjectStar.AudioSettings>();

            settings.ambienceAudio = audio;
            settings.fadeOutDuration = 0.0f;
            settings.fadeInDuration = 0.0f;

            AudioContext ctx = Contexts.sharedInstance.audio;
            ctx.PlayAudio(AudioCommand.Set, AudioType.Music, settings, settings.fadeOutDuration, settings.fadeInDuration);
            // Flags the ambience as set by this action rather than by the zone.
            ctx.isOverrideAmbience = true;

            Finish();
        }
    }
}
