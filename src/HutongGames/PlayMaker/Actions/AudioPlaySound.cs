/*
 * Plays a one-shot sound at the camera's look-at point and finishes in the same frame.
 */
using ProjectStar;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Custom - Audio")]
	public class AudioPlaySound : FsmStateAction
	{
        public SoundData sound;

        public override void Reset()
        {
            sound = null;
        }

        public override void OnEnter()
		{
            Vector3 audioPos = CameraHelper.GetCamLookAtTargetPos();
            Contexts.sharedInstance.audio.PlaySound(sound, audioPos);

			Finish();
		}
	}
}
