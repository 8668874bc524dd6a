/*
 * Plays a named Animator state at once on one object or on each object in an array, then finishes
 * in the same frame. The Animator is looked up on each object and its children; in single mode, an
 * empty target is skipped.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Custom - Animator")]
	public class AnimatorPlayStateName : FsmStateAction
	{
        public bool multipleTargets;
        [UIHint(UIHint.Variable)] [HideIf(nameof(IsMultipleTargets))]
        public FsmGameObject targetObj;

        [HideIf(nameof(IsNotMultipleTargets))][ArrayEditor(VariableType.GameObject)]
        public FsmArray targetObjs;

        public string stateName;

        public bool IsMultipleTargets()
        {
            return multipleTargets;
        }

        public bool IsNotMultipleTargets()
        {
            return !multipleTargets;
        }

        public override void OnEnter()
        {
            if (multipleTargets)
            {
                // Each array element is cast with as and searched for an Animator in its own
                // children.
                for (int i = 0; i < targetObjs.Length; ++i)
                {
                    var animator = (targetObjs.Get(i) as GameObject).GetComponentInChildren<Animator>();
                    // Plays the state by name with the Animator's default layer and time
                    // arguments.
                    animator.Play(stateName);
                }
            }
            else
            {
                if (targetObj.Value != null)
                {
                    var animator = targetObj.Value.GetComponentInChildren<Animator>();
                    animator.Play(stateName);
                }
            }
            Finish();
		}
	}

}
