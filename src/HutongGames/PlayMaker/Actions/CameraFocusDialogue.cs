/*
 * Stops the camera following its target, pushes a UI input state and takes the camera into
 * override mode. It then plays the dialogue focus screen effect, aimed at the speakers. The
 * effect's completion callback clears the look-at targets, pops the input state and finishes the
 * action. If no effect is found, the action returns without finishing.
 */
using Cinemachine;
using UnityEngine;
using System;
using ProjectStar;

namespace HutongGames.PlayMaker.Actions
{

    [ActionCategory("Custom - Camera")]
    public class CameraFocusDialogue : FsmStateAction
    {
        [UnityEngine.Tooltip("Characters that are in conversation")]
        public FsmGameObject[] speakers;

        public bool dontRaiseCutsceneFlag;

        public override void OnEnter()
        {
            // Follow is cleared first so that the focus effect alone controls where the camera
            // points.
            Contexts.sharedInstance.view.cameraRoot.value.virtualCam.Follow = null;
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
            Contexts.sharedInstance.view.EnableOverrideCamera();

            if (!dontRaiseCutsceneFlag)
                Contexts.sharedInstance.game.isInCutscene = true;

            // NOTE: This will be passed to the camera effect. The camera effect will perform tracking, it returns on effect completed callback.
            ScreenEffectBase dialogueEffect = AddressableSingletonScriptableObject<ScreenEffectDatabase>.Instance.GetEntry("CamFocusDialogue");

            // With no effect found, the method returns before Finish, and nothing pops the pushed
            // input state.
            if (!dialogueEffect)
            {
                return;
            }

            GenericCamFocus camEffect = dialogueEffect as GenericCamFocus;

            if (camEffect)
            {
                // Copies the current values of the FSM variables, so the effect gets the speakers
                // as they are on entry.
                GameObject[] speakersObj = new GameObject[speakers.Length];

                for (int index = 0; index < speakers.Length; ++index)
                {
                    speakersObj[index] = speakers[index].Value;
                }

                camEffect.editLookAtPt = true;
                camEffect.lookAtTargets = speakersObj;
            }

            // The callback empties the targets array so the shared effect asset keeps no
            // references to these speakers.
            dialogueEffect.Play(() =>
            {
                Array.Clear(camEffect.lookAtTargets, 0, camEffect.lookAtTargets.Length);
                Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop);

                Finish();
                PlayMakerUtils.UpdateFsmThisFrame(Fsm);
            });

        }

    }
}
