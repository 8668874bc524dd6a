/*
 * Screen-edge arrow for one player: it registers the player ID on its GUI entity and moves the
 * player icon together with the arrow anchor.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PlayerScreenEdgeIndicator : ScreenEdgeIndicator
{
    public int targetPlayerID;
    public RectTransform playerIcon;

    protected override void Link(GUIEntity entity)
    {
        base.Link(entity);
        entity.AddPlayerScreenEdgeIndicator(this, targetPlayerID);
    }

    public override void UpdateArrowAnchorPosition(Vector2 anchorPos)
    {
        base.UpdateArrowAnchorPosition(anchorPos);
        playerIcon.anchoredPosition = anchorPos;
    }
}
