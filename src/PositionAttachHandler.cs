/*
 * Keeps entities attached to a target at a fixed offset each frame. Game entities take the
 * target's position plus the offset directly. GUI entities go through UpdateGUIPositionAttach,
 * which projects that point to the screen for overlay canvases and pushes the panel's content back
 * inside the screen. Destroyed entities, inactive traps and inactive GUI entities are left alone.
 */
using Entitas;
using Entitas.Unity;
using TMPro;
using UnityEngine;

/// <summary>
/// Sets fixed offset to target position (relative position only) 
/// </summary>
public class PositionAttachHandler : IExecuteSystem
{
    private IGroup<GameEntity> entities;
    private IGroup<GUIEntity> GUIEntities;

    public PositionAttachHandler(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher.AllOf
                (
                    GameMatcher
                        .Transform, GameMatcher.PositionAttach)
            .NoneOf
            (
                GameMatcher.Destroyed,
                GameMatcher.InActiveTrap
            )
        );
        GUIEntities = contexts.gUI.GetGroup(GUIMatcher.AllOf
                (
                    GUIMatcher
                        .RectTransform, GUIMatcher.PositionAttach)
            .NoneOf
            (
                GUIMatcher.Inactive,
                GUIMatcher.Destroyed
            )
        );
    }

    public void Execute()
    {
        foreach (GameEntity entity in entities)
        {
            Transform entityTransform = entity.transform.value;
            PositionAttachComponent att = entity.positionAttach;
            // The target is not null-checked here, unlike in the GUI loop below, so game entities
            // are expected to keep a live target.
            entityTransform.position = att.target.transform.position + att.offset;
        }

        foreach (GUIEntity entity in GUIEntities)
        {
            // GUI entities whose target or its transform is gone are skipped and stay where they
            // were.
            if (entity.positionAttach.target == null ||
                entity.positionAttach.target.transform == null)
            {
                continue;
            }
                
            UpdateGUIPositionAttach(entity);
        }
    }

    /// <summary>
    /// Repositions GUI to World Object. If a panel has a UIPanelBase, keeps it within the screen boundaries.
    /// If the panel has a WorldDialoguePanel, the speaker name's bounds are included.
    /// </summary>
    /// <param name="e"></param>
    public static void UpdateGUIPositionAttach(GUIEntity e)
    {
        RectTransform eTransform = e.rectTransform.value;
        PositionAttachComponent att = e.positionAttach;
        Vector3 worldPosition = att.target.transform.position + att.offset;
        
        if (e.hasCanvas && e.canvas.value.renderMode == RenderMode.ScreenSpaceOverlay)
        {
            // On an overlay canvas positions are in screen pixels, so the world point is projected
            // through the main camera and used directly.
            Vector3 screenPos = Contexts.sharedInstance.view.cameraRoot.value.mainCam.WorldToScreenPoint(worldPosition);
            eTransform.position = screenPos;
            if (e.hasUIPanelBaseView)
            {
                UIPanelBase v = e.uIPanelBaseView.value;
                if (v.contentRoot != null)
                {
                    RectTransform r = v.contentRoot;
                    Vector3[] corners = new Vector3[4];
                    // Corners are read after the panel was moved to screenPos, in Unity's order
                    // bottom-left, top-left, top-right, bottom-right; only the first three are
                    // used.
                    r.GetWorldCorners(corners);

                    Vector3 bl = corners[0];
                    Vector3 tl = corners[1];
                    Vector3 tr = corners[2];
                    
                    if (e.hasWorldDialogueFocusPanel)
                    {
                        var speakerRT = e.worldDialogueFocusPanel.value.speakerName.rectTransform;
                        Vector3[] sCorners = new Vector3[4];
                        speakerRT.GetWorldCorners(sCorners);
                        // Raising the top edge to the speaker name's top keeps the name label on
                        // screen too.
                        tl.y = Mathf.Max(tl.y, sCorners[1].y);
                        tr.y = Mathf.Max(tr.y, sCorners[2].y);
                    }
                    
                    Vector3 currentPos = eTransform.position;

                    // Each edge is pulled back by its overshoot: a top edge at 1100 on a
                    // 1080-pixel screen moves the panel down by 20, and a left edge at -15 moves
                    // it right by 15.
                    if (tl.y > Screen.height)
                    {
                        currentPos.y -= tl.y - Screen.height;
                    }
                    if (bl.y < 0)
                    {
                        currentPos.y += -bl.y;
                    }

                    if (tr.x > Screen.width)
                    {
                        currentPos.x -= tr.x - Screen.width;
                    }
                    if (tl.x < 0)
                    {
                        currentPos.x += -tl.x;
                    }

                    eTransform.position = currentPos;
                }
            }
        }
        else
        {
            // Any other canvas, or no canvas, uses the world position as is.
            eTransform.position = worldPosition;
        }
    }
}
