/*
 * Stops every playing sound over fadeDuration seconds and finishes at once.
 */
using UnityEngine;



namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Custom - Audio")]
    public class AudioStopAllSounds : FsmStateAction
    {
        public float fadeDuration = 0.5f;

        public override void OnEnter()
        {
            Contexts.sharedInstance.audio.StopAllSounds(fadeDuration);
            Finish();
        }
    }
}
