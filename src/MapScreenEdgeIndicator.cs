/*
 * Screen-edge indicator for map markers. It links itself to its GUI entity as a map-marker
 * indicator. When the target is on screen, it turns the arrow to 270 degrees and bounces it up and
 * down in an endless yoyo loop.
 */
using UnityEngine;
using DG.Tweening;

public class MapScreenEdgeIndicator : ScreenEdgeIndicator
{
    public float arrowBounceYDisplacement = 5;

    protected override void Link(GUIEntity entity)
    {
        base.Link(entity);
        entity.AddMapMarkerWorldScreenEdgeIndicator(this);
    }

    protected override void WithinScreenHandler()
    {
        Vector3 targetRot = new Vector3(0, 0, 270);
        arrowRotationCenter.DORotate(targetRot, 0.2f);
        arrow.transform.DOBlendableMoveBy(new Vector3(0, arrowBounceYDisplacement, 0), 0.3f).SetLoops(-1, LoopType.Yoyo);
    }
}
