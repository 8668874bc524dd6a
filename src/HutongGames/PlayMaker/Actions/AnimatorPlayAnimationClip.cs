/*
 * Plays one AnimationClip on each of up to eight targets through PlayableGraphs, waits until every
 * clip has run for its full length, and then hands the animators back to their controllers before
 * finishing. OnEnter resolves the targets, fills animClipArray, pushes a UI input state if
 * blockInput is set, marks each target's game entity invincible and starts one graph per target.
 * The arrays animators, playableGraphs and playables are indexed by target position and shared by
 * OnEnter, OnUpdate and OnComplete. OnUpdate re-resolves the targets every frame and calls
 * OnComplete once all clips are done; OnComplete undoes the OnEnter setup.
 */
using HutongGames.PlayMaker;
using ProjectStar;
using UnityEngine;
using UnityEngine.Playables;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Custom - Animator")]
    [Note("Note that we need to be very careful for the animation NOT to be interrupted, especially if we're not blocking input. \n" +
          "\n" +
          "Note that this will break if the target is back-facing. \n" +
          "\n" +
          "Note that this is a \"Wait\" action. \n" +
          "\n" +
          "Can handle a maximum of 8 targets. \n" +
          "\n" +
          "Sets the unit (if any) to be invincible as a safeguard.\n")]
    public class AnimatorPlayAnimationClip : FsmStateAction
    {
        /// <summary>
        /// Preset targets used when useCustomTargets is set. BOTH_PLAYERS falls back to the first
        /// player alone when the second player lookup returns null.
        /// </summary>
        public enum CustomAnimActionTarget
        {
            P1,
            LAST_INTERACTOR,
            BOTH_PLAYERS
        }

        /// <summary>
        /// The input push in OnEnter and the pop in OnComplete both depend on this flag, so it must
        /// not change while the action is running.
        /// </summary>
        public bool blockInput = true;
        public bool useCustomTargets;
        /// <summary>
        /// Custom targets take priority over multipleTargets and gameObject in GetTargetsAsArray.
        /// </summary>
        [HideIf(nameof(IsNotCustomTargets))] public CustomAnimActionTarget customTarget;

        /// <summary>
        /// Picks between gameObjArray with animClipArray, and gameObject with animClip.
        /// </summary>
        [HideIf(nameof(IsCustomTargets))] public bool multipleTargets;
        [HideIf(nameof(IsCustomOrNotMultipleTargets))]
        [ArrayEditor(VariableType.GameObject)]
        public FsmArray gameObjArray;
        [HideIf(nameof(IsCustomOrNotMultipleTargets))]
        [ArrayEditor(typeof(AnimationClip), "", 0, 1, 65536)] public AnimationClip[] animClipArray;


        [UIHint(UIHint.Variable)]
        [HideIf(nameof(IsCustomOrMultipleTargets))] public FsmGameObject gameObject;
        [UIHint(UIHint.Variable)]
        [HideIf(nameof(IsCustomOrMultipleTargets))] public AnimationClip animClip;

        /// <summary>
        /// The four predicates below only drive the HideIf attributes that decide which fields the
        /// inspector shows.
        /// </summary>
        public bool IsCustomOrMultipleTargets()
        {
            return multipleTargets || IsCustomTargets();
        }
        public bool IsCustomOrNotMultipleTargets()
        {
            return !multipleTargets || IsCustomTargets();
        }
        public bool IsCustomTargets()
        {
            return useCustomTargets;
        }
        public bool IsNotCustomTargets()
        {
            return !useCustomTargets;
        }

        /// <summary>
        /// Sized for eight targets. Any target index of 8 or more is out of range for all three
        /// arrays.
        /// </summary>
        private Animator[] animators = new Animator[8];
        private PlayableGraph[] playableGraphs = new PlayableGraph[8];
        private Playable[] playables = new Playable[8];
        public override void OnPreprocess()
        {
        }

        public override void OnEnter()
        {
            // Turns on per-frame updates for this FSM so OnUpdate keeps running; OnExit turns them
            // off again.
            PlayMakerUtils.UpdateFsmUpdateStatus(Fsm, true);

            GameObject[] targetGameObjects = GetTargetsAsArray();

            // Must run before the loop, because the loop reads animClipArray.
            UpdateAnimClipArray();

            if (blockInput)
            {
                Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
            }

            for (int gObjIdx = 0; gObjIdx < targetGameObjects.Length; gObjIdx++)
            {
                // The slot is written even when no Animator is found, so OnUpdate and OnComplete
                // see null there and skip that target.
                Animator animator = animators[gObjIdx] = targetGameObjects[gObjIdx].GetComponentInChildren<Animator>();

                if (animator == null)
                {
                    Debug.LogError("Animator not found in gameObject!");
                    continue;
                }

                // The entity stays invincible until OnComplete, so the clip can't be interrupted
                // by damage.
                if (UnityEntitasHelper.GetSpecificEntity<GameEntity>(animator.gameObject, out GameEntity entity))
                    entity.isInvincible = true;

                // PlayClip builds a graph that drives the animator. The graph is kept so
                // OnComplete can destroy it.
                playables[gObjIdx] =
                    AnimationPlayableUtilities.PlayClip(
                        animator,
                        animClipArray[Mathf.Min(animClipArray.Length - 1, gObjIdx)],
                        out playableGraphs[gObjIdx]
                        );
            }
        }

        public override void OnUpdate()
        {
            // Indices here must match OnEnter's, so GetTargetsAsArray has to return the same
            // targets in the same order on every call.
            GameObject[] targetGameObjects = GetTargetsAsArray();
            for (int gObjIdx = 0; gObjIdx < targetGameObjects.Length; gObjIdx++)
            {
                // Waits until every playable has reached its clip length; a target without an
                // animator has none.
                if (animators[gObjIdx] != null && playables[gObjIdx].GetTime() < animClipArray[Mathf.Min(animClipArray.Length - 1, gObjIdx)].length)
                {
                    // Wait for all animations to be completed first.
                    return;
                }
            }

            // Reached only after every target with an animator has played its clip for its full
            // length.
            OnComplete();
        }

        public override void OnExit()
        {
            // Switches off the per-frame updates turned on in OnEnter and asks the FSM to update
            // in this same frame.
            PlayMakerUtils.UpdateFsmUpdateStatus(Fsm, false);
            PlayMakerUtils.UpdateFsmThisFrame(Fsm);
        }

        public void OnComplete()
        {
            GameObject[] targetGameObjects = GetTargetsAsArray();

            for (int gObjIdx = 0; gObjIdx < targetGameObjects.Length; gObjIdx++)
            {
                if (animators[gObjIdx] == null)
                    continue;

                if (UnityEntitasHelper.GetSpecificEntity<GameEntity>(animators[gObjIdx].gameObject, out GameEntity entity))
                    entity.isInvincible = false;

                // Puts layer 0 into the idle state from its start and writes default values before
                // the graph is destroyed, so the controller resumes from a known pose.
                animators[gObjIdx].Play(AnimatorHash.IdleState, 0, 0f);
                animators[gObjIdx].WriteDefaultValues();
                playableGraphs[gObjIdx].Destroy();
            }

            if (blockInput)
            {
                // Pops the UI input state pushed in OnEnter.
                Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop);
            }

            Finish();
        }

        /// <summary>
        /// Builds a new array on every call: custom targets first, then the FsmArray, otherwise the
        /// single gameObject.
        /// </summary>
        private GameObject[] GetTargetsAsArray()
        {
            if (useCustomTargets)
            {
                switch (customTarget)
                {
                    case CustomAnimActionTarget.P1:
                        return new GameObject[] { AddressableSingletonScriptableObject<RuntimeLookupTable>.Instance.Get(RuntimeLookupTable.Constants.player) };

                    case CustomAnimActionTarget.LAST_INTERACTOR:
                        return new GameObject[] { GameStateHelper.GetInteractor().transform.value.gameObject };

                    case CustomAnimActionTarget.BOTH_PLAYERS:
                        if (AddressableSingletonScriptableObject<RuntimeLookupTable>.Instance.Get(RuntimeLookupTable.Constants.player2) != null)
                            return new GameObject[] { AddressableSingletonScriptableObject<RuntimeLookupTable>.Instance.Get(RuntimeLookupTable.Constants.player), AddressableSingletonScriptableObject<RuntimeLookupTable>.Instance.Get(RuntimeLookupTable.Constants.player2) };
                        else
                            return new GameObject[] { AddressableSingletonScriptableObject<RuntimeLookupTable>.Instance.Get(RuntimeLookupTable.Constants.player) };
                }
            }

            if (multipleTargets)
            {
                // Each element is cast with as, so an entry that isn't a GameObject comes out as
                // null.
                GameObject[] targets = new GameObject[gameObjArray.Length];
                for (int i = 0; i < gameObjArray.Length; ++i)
                {
                    targets[i] = gameObjArray.Get(i) as GameObject;
                }
                return targets;
            }
            else
            {
                return new GameObject[] { gameObject.Value };
            }
        }
        private void UpdateAnimClipArray()
        {
            // Custom targets use this single-clip path unless multipleTargets is also set.
            if (!multipleTargets) // Custom target always singular
            {
                animClipArray = new AnimationClip[]
                {
                    animClip
                };
            }
        }
    }


}
