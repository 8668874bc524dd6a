/*
 * Takes the camera into override mode, sets the UI input state, and tweens the FOV to the zone's
 * FOV multiplier times fovMultiplier. Unless dontRaiseCutsceneFlag is set, it also raises the
 * cutscene flag. With noWait the action finishes before the tween starts; otherwise the tween's
 * completion callback finishes it.
 */
using System;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Custom - Camera")]
    [Note("Note that the FOVs pushed do not stack, and will always be based on the default FOV.")]
    public class CameraAdjustFOV : FsmStateAction
    {
        public DG.Tweening.Ease ease = DG.Tweening.Ease.InOutQuad;
        public FsmFloat duration;
        public FsmFloat fovMultiplier;

        public bool noWait;
        public bool dontRaiseCutsceneFlag;

        public override void OnEnter()
        {
            Cinemachine.CinemachineVirtualCamera vCam = Contexts.sharedInstance.view.cameraRoot.value.virtualCam;
            SceneZoneVisualsData zoneData = Contexts.sharedInstance.world.currentSceneZoneVisual.data;

            // This sets the input state rather than pushing one, and this action never pops it.
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, InputState.UI);
            Contexts.sharedInstance.view.EnableOverrideCamera();

            if (!dontRaiseCutsceneFlag)
                Contexts.sharedInstance.game.isInCutscene = true;

            // Zone multiplier times fovMultiplier: for example, a zone multiplier of 1.2 and
            // fovMultiplier of 0.5 push 0.6. Pushing as OVERRIDE keeps values from stacking.
            CameraFovStackInfo stackInfo =
                new CameraFovStackInfo(
                    CameraHelper.GetCurrentZoneFOVMultiplier() * fovMultiplier.Value,
                    CameraStackInfoType.OVERRIDE,
                    false
                    );

            Action onComplete = null;
            // With noWait the action finishes here, and the tween gets a null callback.
            if (noWait)
            {
                OnComplete();
            }
            else
            {
                onComplete = OnComplete;
            }

            Contexts.sharedInstance.view.cameraStacks.fovStack.Push(
                stackInfo,
                duration.Value,
                ease,
                onComplete
                );
        }

        /// <summary>
        /// Finishes the action and asks the FSM to update in this same frame instead of waiting a
        /// frame.
        /// </summary>
        private void OnComplete()
        {
            Finish();
            PlayMakerUtils.UpdateFsmThisFrame(Fsm);
        }
    }
}
