/*
 * A zone adjustment whose ApplyAdjustment leaves the visuals data unchanged.
 */
using UnityEngine;

public class BaseZoneTrigger : AdjustBase
{
    public override void ApplyAdjustment(ref SceneZoneVisualsData visualData)
    {

    }
}
