/*
 * Plays a clip through the target's legacy Animation component. It finishes when the clip stops or
 * reaches its length, or at once with noWait. OnEnter turns on per-frame FSM updates so OnUpdate
 * can poll the clip, and OnExit turns them off.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Custom - Animation")]
	public class PlayAnimationClip : FsmStateAction
	{
		public FsmGameObject gameObject;

		[Note("Note that this animation clip has to be present in the object's Animation component as well!")]
        public AnimationClip animationClip;
        private string animationName;

        public bool noWait;

		private Animation anim;
        

		public override void OnEnter()
		{
			// Turned on so OnUpdate runs each frame; OnExit turns it off again.
			PlayMakerUtils.UpdateFsmUpdateStatus(Fsm, true);

			// The Animation component plays clips by name, so the clip asset must already be one
			// of that component's clips.
			animationName = animationClip.name;
            if (gameObject.Value.TryGetComponent(out anim))
			{
				anim.Play(animationName);

				// With noWait the action finishes here and the clip keeps playing on its own.
				if (noWait)
				{
					Finish();
				}
			}
            else
			{
				Debug.LogError("GameObject " + gameObject.Value.name + " does not have an animation component; PlayAnimationClip cannot work!");
			}
		}

		public override void OnUpdate()
		{
			// Either check ends the wait: the component stopped, or the clip's time has reached
			// its length.
			if (!anim.isPlaying || anim[animationName].time >= anim[animationName].length)
			{
				Finish();
			}
		}

        public override void OnExit()
        {
            PlayMakerUtils.UpdateFsmUpdateStatus(Fsm, false);
            PlayMakerUtils.UpdateFsmThisFrame(Fsm);
        }

        /// <summary>
        /// Editor check that reports an error when no object is assigned or the object has no
        /// Animation component.
        /// </summary>
        public override string ErrorCheck()
		{
			if (gameObject.IsNone || gameObject.Value == null)
			{
				return "GameObject is not assigned!";
			}
            Animation anim;
            if (!gameObject.Value.TryGetComponent(out anim))
            {
                return "GameObject doesn't have an Animation Component!";
            }

            return "";
		}
	}
}
