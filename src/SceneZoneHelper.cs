/*
 * Finds the scene-zone adjust triggers that overlap a point and turns them into visual data and
 * camera settings for that spot. CollateAdjustTriggers scans the scene controller's trigger cache
 * into one static buffer. Active base-zone triggers go at the front, and the other overlapping
 * triggers follow, sorted by bound size from largest to smallest. PrepareVisualData seeds the
 * world's replacement data with the scene's own visuals, then lets each active trigger's adjusters
 * write over it in buffer order. The camera queries start from the configured default settings,
 * take base values from zone or supplied visual data, and layer overlapping CameraAdjust
 * components on top.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public static class SceneZoneHelper
{
    /// <summary>
    /// Picks the point to test. While a scene change command is pending, it uses the camera target
    /// group's position computed immediately; otherwise it uses the camera's current look-at
    /// target.
    /// </summary>
    public static List<AdjustTrigger> CollateCameraTargetAdjustTriggers(out CameraAdjust cameraAdjustTrigger)
    {
        Vector3 targetPos = new Vector3();

        if (Contexts.sharedInstance.framework.hasChangeSceneCommand)
        {
            targetPos = CameraHelper.GetCamTargetGroupTargetPosImmediate();
        }
        else
        {
            targetPos = CameraHelper.GetCamLookAtTargetPos();
        }

        return CollateAdjustTriggers(targetPos, out cameraAdjustTrigger);
    }

    public static List<AdjustTrigger> CollateAdjustTriggers(Vector3 targetPos, out CameraAdjust cameraAdjustTrigger)
    {
        // The buffer is static and shared, so it must be cleared first; otherwise triggers from an
        // earlier call would stay in the result.
        triggersBuffer.Clear();

        var world = Contexts.sharedInstance.world;

        var controller = world.sceneController.value;

        var sceneZoneTrigger = controller.sceneZoneTriggersRoot.transform;
        // Stays null unless an overlapping trigger carries a CameraAdjust; the first such trigger
        // in cache order is the one kept.
        cameraAdjustTrigger = null;

        // Counts the base-zone triggers held at the front of the buffer, so the sort below can
        // skip them.
        int baseZones = 0;

        foreach (AdjustTrigger trigger in controller.adjustTriggersCache)
        {
            if (trigger.IsOverlapping(targetPos))
            {
                if (trigger.gameObject.activeInHierarchy && trigger.GetComponent<BaseZoneTrigger>())
                {
                    // Inserting at index 0 keeps base zones ahead of all other triggers. When
                    // several base zones overlap, the one found last in the cache ends up first.
                    triggersBuffer.Insert(0, trigger);
                    baseZones++;
                } else {
                    triggersBuffer.Add(trigger);
                }

                if (cameraAdjustTrigger == null)
                {
                    // TryGetComponent leaves the out value null when the component is absent, so
                    // the null check above keeps looking until a trigger with a CameraAdjust turns
                    // up.
                    trigger.TryGetComponent<CameraAdjust>(out cameraAdjustTrigger);
                }
            }
        }
        
        // Example: with 5 overlapping triggers of which 2 are base zones, sortSize is 3 and the
        // sort covers indices 2 to 4, leaving the base zones where they are.
        int sortSize = triggersBuffer.Count - baseZones;
        triggersBuffer.Sort(baseZones, sortSize, new TriggerBufferSort());

        return triggersBuffer;
    }

    /// <summary>
    /// Orders triggers by GetTriggerBoundSize from largest to smallest. Smaller triggers therefore
    /// sit later in the buffer and apply their adjustments after larger ones in PrepareVisualData.
    /// </summary>
    public class TriggerBufferSort : IComparer<AdjustTrigger>
    {
        public int Compare(AdjustTrigger x, AdjustTrigger y)
        {
            // We swap x and y to get a high-to-low sort.
            return y.GetTriggerBoundSize().CompareTo(x.GetTriggerBoundSize());
        }
    }

    /// <summary>
    /// The same list instance is returned to every caller and refilled on each collate call, so a
    /// caller must not hold on to it across calls.
    /// </summary>
    private static List<AdjustTrigger> triggersBuffer = new List<AdjustTrigger>();

    /// <summary>
    /// Collates the triggers at the point, then builds the visual data for it together with the
    /// blend duration.
    /// </summary>
    public static SceneZoneVisualsData QueryLocationVisualData(Vector3 targetPos, out float blendDuration)
    {
        var triggers = CollateAdjustTriggers(targetPos, out var cameraAdjust);

        return PrepareVisualData(triggers, out blendDuration);
    }

    /// <summary>
    /// Unlike QueryLocationCameraSettings, base values here always come from the supplied visual
    /// data, and overlap is tested with IsOverlapping's second argument set to true.
    /// </summary>
    public static SceneZoneCameraSettings PrepareSceneVisualDataWithCameraAdjustments(Vector3 targetPos, SceneZoneVisualsData visualData)
    {
        var cameraSettings = GameConfig.Instance.globalVisualConfig.defaultCameraSettings;
        List<CameraAdjust> localCameraAdjusts = new List<CameraAdjust>();

        List<AdjustTrigger> triggersCache = Contexts.sharedInstance.world.sceneController.value.adjustTriggersCache;
        BaseZoneTrigger localZoneTrigger = null;
        
        foreach (AdjustTrigger trigger in triggersCache)
        {
            if (trigger.IsOverlapping(targetPos, true))
            {
                // Only the first overlapping base-zone trigger is claimed here, and any
                // CameraAdjust on that same trigger is not collected. A later base zone that also
                // carries a CameraAdjust falls through to the else branch and is collected.
                if (localZoneTrigger == null &&
                    trigger.TryGetComponent<BaseZoneTrigger>(out BaseZoneTrigger zoneTrigger))
                {
                    localZoneTrigger = zoneTrigger;
                }
                else if (trigger.TryGetComponent<CameraAdjust>(out CameraAdjust cameraAdjust))
                {
                    localCameraAdjusts.Add(cameraAdjust);
                }
            }
        }

        
        // Base values are extracted before any adjustment, so each CameraAdjust modifies them in
        // cache order.
        cameraSettings.ExtractCameraSettingsInfo(visualData);
        
        
        // Apply current camera adjustments
        foreach (CameraAdjust cameraAdjust in localCameraAdjusts)
        {
            cameraAdjust.ApplyAdjustment(ref cameraSettings);
        }

        return cameraSettings;
    }
    
    /// <summary>
    /// Base camera values come from the first overlapping base zone's VisualDataOverrideAdjust
    /// data. With no base zone, they come from the world's current scene-zone visual, and the
    /// collected CameraAdjusts are not applied. With neither, the default settings are returned
    /// unchanged.
    /// </summary>
    public static SceneZoneCameraSettings QueryLocationCameraSettings(Vector3 targetPos)
    {
        var cameraSettings = GameConfig.Instance.globalVisualConfig.defaultCameraSettings;
        List<CameraAdjust> localCameraAdjusts = new List<CameraAdjust>();
        
        List<AdjustTrigger> triggersCache = Contexts.sharedInstance.world.sceneController.value.adjustTriggersCache;
        BaseZoneTrigger localZoneTrigger = null;
        foreach (AdjustTrigger trigger in triggersCache)
        {
            if (trigger.IsOverlapping(targetPos))
            {
                if (localZoneTrigger == null &&
                    trigger.TryGetComponent<BaseZoneTrigger>(out BaseZoneTrigger zoneTrigger))
                {
                    localZoneTrigger = zoneTrigger;
                }
                else if (trigger.TryGetComponent<CameraAdjust>(out CameraAdjust cameraAdjust))
                {
                    localCameraAdjusts.Add(cameraAdjust);
                }
            }
        }
        
        if (localZoneTrigger != null)
        {
            // Requires the base-zone trigger's object to also carry a VisualDataOverrideAdjust.
            cameraSettings.ExtractCameraSettingsInfo(localZoneTrigger.GetComponent<VisualDataOverrideAdjust>().visualData);

            // Apply current camera adjustments
            foreach (CameraAdjust cameraAdjust in localCameraAdjusts)
            {
                cameraAdjust.ApplyAdjustment(ref cameraSettings);
            }
        }
        else if (Contexts.sharedInstance.world.hasCurrentSceneZoneVisual && Contexts.sharedInstance.world.currentSceneZoneVisual.data != null)
        {
            cameraSettings.ExtractCameraSettingsInfo(Contexts.sharedInstance.world.currentSceneZoneVisual.data);
        }
        
        return cameraSettings;
    }
    
    /// <summary>
    /// The blend duration comes only from the first adjuster of the last trigger in the list. After
    /// CollateAdjustTriggers, that is the smallest non-base trigger when one exists. The duration
    /// stays 0 when the list is empty, that trigger is inactive, or it has no adjusters.
    /// </summary>
    public static SceneZoneVisualsData PrepareVisualData(List<AdjustTrigger> adjustTriggers, out float blendDuration)
    {
        blendDuration = 0f;

        if (adjustTriggers.Count > 0)
        {
            AdjustTrigger adjustTrigger = adjustTriggers[adjustTriggers.Count-1];
            if (adjustTrigger.gameObject.activeInHierarchy)
            {
                List<AdjustBase> targetTriggers = adjustTrigger.GetAdjustTargets();
                if (targetTriggers != null && targetTriggers.Count > 0)
                {
                    blendDuration = targetTriggers[0].GetBlendDuration();
                }
            }
        }

        
        var scenevisualsData =
            Contexts.sharedInstance.world.sceneController.value.sceneData.sceneZoneVisualsData;
        SceneZoneVisualsData visualReplacementData = Contexts.sharedInstance.world.sceneZoneVisualReplacementData.value;
        // Resets the world's replacement data and seeds it with the scene's base visuals before
        // any trigger adjusts it.
        visualReplacementData.ResetData();

        visualReplacementData.OverrideCopy(scenevisualsData);
        
        // Adjusters run in list order, so later triggers apply on top of earlier ones. Inactive
        // triggers and null adjuster entries are skipped, but each active trigger's adjuster list
        // itself is iterated without a null check.
        foreach (AdjustTrigger trigger in adjustTriggers)
        {
            if (trigger.gameObject.activeInHierarchy)
            {
                List<AdjustBase> adjusters = trigger.GetAdjustTargets();
                foreach (AdjustBase adjuster in adjusters)
                {
                    if (adjuster != null)
                    {
                        adjuster.ApplyAdjustment(ref visualReplacementData);
                    }
                }
            }
        }

        return visualReplacementData;
    }

    public static void InitStaticFields()
    {
    }
}
