/*
 * Camera-restore effect for leaving a ship. When the ship is empty and a stored ship camera state
 * can be popped, it applies the camera settings of the zone at the exit point.
 */
using System;
using UnityEngine;
using DG.Tweening;
using ProjectStar;

public class ShipExitCamEffect : GenericCamRestore
{
    /// <summary>
    /// Set through SetExitPos before Play; stays at the world origin otherwise.
    /// </summary>
    private Vector3 exitPos = new Vector3(0,0,0);
    public void SetExitPos(Vector3 exitPosValue)
    {
        exitPos = exitPosValue;
    }

    public override void Play(Action completionCallback = null)
    {
        SceneZoneCameraSettings newCameraSettings = SceneZoneHelper.QueryLocationCameraSettings(exitPos);
        bool isPlayerShipEmpty = GameplayHelper.IsPlayerShipEmpty();
        // Short-circuit evaluation means the pop runs only when the ship is empty. Otherwise Play
        // does nothing, and completionCallback is not invoked.
        if (isPlayerShipEmpty &&
            CameraHelper.PopShipCameraStackInfos(GetDuration(), Ease.Linear))
        {
            //如果开局触发ShipZone终止cutscene就会无限递归
            if (!Contexts.sharedInstance.game.isInCutscene)
            {
                PlayCameraEffectWrapper(newCameraSettings, completionCallback);
            }
            else
            {
                completionCallback?.Invoke();
            }
        }
    }
}
