/*
 * Stops the ambience track over fadeOutDuration seconds and finishes in the same frame.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Custom - Audio")]
    public class AudioStopAmbience : FsmStateAction
    {
        public float fadeOutDuration;

        public override void Reset()
        {
            // Reset sets the fade to zero, so a newly added action stops the ambience instantly.
            fadeOutDuration = 0.0f;
        }

        public override void OnEnter()
        {
            Contexts.sharedInstance.audio.StopAudio(AudioType.Ambience, fadeOutDuration);
            Finish();
        }
    }
}
