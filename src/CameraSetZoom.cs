/*
 * PlayMaker action that pushes a zoom offset from the current camera info onto the offset stack as
 * an override entry. It finishes from the push's callback, or at once with noWait.
 */
using DG.Tweening;
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Custom - Camera")]
public class CameraSetZoom : FsmStateAction
{
    public bool noWait;
    public CameraZoomPreset zoomPreset;
    public float duration;
    public Ease ease;

    public override void OnEnter()
    {
        var zoomOffset = Vector3.zero;

        // If zoomPreset is neither ZONE nor SHIP, the zero offset is pushed.
        switch (zoomPreset)
        {

            case CameraZoomPreset.ZONE:
                zoomOffset = Contexts.sharedInstance.view.currentCameraInfo.zoneOffsetInfo.offset;
                break;

            case CameraZoomPreset.SHIP:
                zoomOffset = Contexts.sharedInstance.view.currentCameraInfo.shipOffsetInfo.offset;
                break;
        }

        System.Action onComplete = null;
        if (!noWait)
        {
            onComplete = OnComplete;
        }
        Contexts.sharedInstance.view.cameraStacks.offsetStack.Push(new CameraOffsetStackInfo(zoomOffset, CameraStackInfoType.OVERRIDE), duration, ease, onComplete);
        if (noWait)
        {
            OnComplete();
        }
    }

    void OnComplete()
    {
        Finish();
        Fsm.UpdateFsmThisFrame();
    }
}
