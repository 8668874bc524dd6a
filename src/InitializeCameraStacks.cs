/*
 * Wires the view context's FOV, rotation and offset camera stacks to the camera. Each stack's
 * event relay gets a listener that reads the stack's combined value and tweens the virtual camera
 * toward it with the event's duration and ease. Every listener tags its tween with a fixed id and
 * kills the previous one first, so a new request takes over from wherever the last one left the
 * camera. The camera root is looked up when an event fires, so it only has to exist by the first
 * event.
 */
using Cinemachine;
using DG.Tweening;
using Entitas;
using UnityEngine;

public class InitializeCameraStacks : IInitializeSystem
{
    ViewContext context;

    public InitializeCameraStacks(Contexts contexts)
    {
        context = contexts.view;
    }

    public void Initialize()
    {
        CameraFovStack fovStack = context.cameraStacks.fovStack;
        CameraOffsetStack offsetStack = context.cameraStacks.offsetStack;
        CameraRotationStack rotationStack = context.cameraStacks.rotationStack;

        // Add fov/zoom handling.
        fovStack.eventRelay.AddListener((info) =>
        {
            float duration = info.data._duration;
            Ease ease = info.data._ease;
            // Because the old tween is killed before the new one is built, the getter below starts
            // from the current, part-tweened value.
            DOTween.Kill("CameraFOV");

            CameraRootBehaviour camRoot = Contexts.sharedInstance.view.cameraRoot.value;
            CinemachineVirtualCamera vcam = camRoot.virtualCam;
            //original FOV
            float baseFOV = CameraHelper.GetBaseFOV();
            // zone FOV modifier
            float zoneFOV = context.cameraStacks.fovStack.GetFovMultiplier();

            Tween tweener = null;
            // Orthographic cameras are zoomed through OrthographicSize, so the same target is
            // applied there instead of to FieldOfView.
            if (!camRoot.mainCam.orthographic)
            {
                // The target is the base FOV times the stack's multiplier; e.g. base 60 with
                // multiplier 0.8 tweens to 48.
                tweener = DOTween.To(
                        () =>
                        {
                            return vcam.m_Lens.FieldOfView;
                        },
                        x =>
                        {
                            vcam.m_Lens.FieldOfView = x;
                        },
                        CameraHelper.GetBaseFOV() * context.cameraStacks.fovStack.GetFovMultiplier(), duration).SetId("CameraFOV").SetEase(ease);
            }
            else
            {
                tweener = DOTween.To(
                        () =>
                        {
                            return vcam.m_Lens.OrthographicSize;
                        },
                        x =>
                        {
                            vcam.m_Lens.OrthographicSize = x;
                        },
                        CameraHelper.GetBaseFOV() * context.cameraStacks.fovStack.GetFovMultiplier(), duration).SetId("CameraFOV").SetEase(ease).OnUpdate(()=>
                        {
                            Debug.Log(vcam.m_Lens.OrthographicSize);
                        });
            }

            if (info.data.callback != null)
            {
                // The flag is local to each request, so each request's callback runs at most once,
                // even though DOTween also calls OnKill after a tween completes.
                bool callbackInvoked = false;
                tweener.OnComplete(() => { if (!callbackInvoked) { callbackInvoked = true; info.data.callback(); } });
                // The callback is set on both complete and kill, so it also runs when a newer
                // request interrupts. A tween that completes triggers it only once.
                tweener.OnKill(() => { if (!callbackInvoked) { callbackInvoked = true; info.data.callback(); } });
            }
        });

        rotationStack.eventRelay.AddListener((info) =>
        {
            float duration = info.data._duration;
            Ease ease = info.data._ease;
            DOTween.Kill("CameraRotation");

            CinemachineVirtualCamera vcam = Contexts.sharedInstance.view.cameraRoot.value.virtualCam;
            // An absolute euler target taken from the stack; DORotate in its default mode takes
            // the shortest way there.
            Vector3 rotation = context.cameraStacks.rotationStack.GetRotation();

            var tweener = vcam.transform.DORotate(rotation, duration).SetId("CameraRotation").SetEase(ease);

            if (info.data.callback != null)
            {
                bool callbackInvoked = false;
                // The same once-only callback guard as in the FOV listener.
                tweener.OnComplete(() => { if (!callbackInvoked) { callbackInvoked = true; info.data.callback(); } });
                tweener.OnKill(() => { if (!callbackInvoked) { callbackInvoked = true; info.data.callback(); } });
            }
        });

        // Add camera offset handling
        offsetStack.eventRelay.AddListener((info) =>
        {
            float duration = info.data._duration;
            Ease ease = info.data._ease;
            DOTween.Kill("CameraOffset");

            CameraRootBehaviour camRoot = Contexts.sharedInstance.view.cameraRoot.value;
            CinemachineTransposer transposer = camRoot.transposer;

            // Tweening the transposer's follow offset moves the camera relative to its follow
            // target rather than moving its transform directly.
            var tweener = DOTween.To(() => transposer.m_FollowOffset,
                    x => transposer.m_FollowOffset = x,
                    context.cameraStacks.offsetStack.GetOffset(),
                    duration).SetId("CameraOffset").SetEase(ease);

            if (info.data.callback != null)
            {
                bool callbackInvoked = false;
                tweener.OnComplete(() => { if (!callbackInvoked) { callbackInvoked = true; info.data.callback(); } });
                tweener.OnKill(() => { if (!callbackInvoked) { callbackInvoked = true; info.data.callback(); } });
            }
        });
    }
}
