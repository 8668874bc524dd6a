/*
 * Stops the virtual camera following its target and finishes in the same frame.
 */
using Cinemachine;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{

    [ActionCategory("Custom - Camera")]
    public class CameraFollowDrop : FsmStateAction
    {
        public override void OnEnter()
        {
            Contexts.sharedInstance.view.cameraRoot.value.virtualCam.Follow = null;
            Finish();
        }
    }
}
