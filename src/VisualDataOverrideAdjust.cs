/*
 * Copies its visual data over the data being built. OnComponent's always-override argument is true
 * only when no BaseZoneTrigger shares its object.
 */
using UnityEngine;

public class VisualDataOverrideAdjust : AdjustBase
{
    public SceneZoneVisualsData visualData;

    public override void ApplyAdjustment(ref SceneZoneVisualsData inputVisualData)
    {
        var isAlwaysOverride = GetComponent<BaseZoneTrigger>() == null;
        inputVisualData.OverrideCopy(visualData, isAlwaysOverride);
    }
}
