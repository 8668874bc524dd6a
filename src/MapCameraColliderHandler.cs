/*
 * Keeps the map camera's icon snap candidates in line with the icon colliders near its follow
 * target during non-touch map interaction. Each frame it collects UI-layer colliders within the
 * configured radius and adds their icons to the candidates and to a collider cache. Any cached
 * collider that is not found again is treated as having left: its icon is dropped from the
 * candidates, removed from any button selection and deselected.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;

public class MapCameraColliderHandler : IExecuteSystem
{
    IGroup<ViewEntity> mapCameraEntities;
    IGroup<GUIEntity> mapIconEntities;
    /// <summary>
    /// Colliders seen last frame, which are compared with this frame's hits to find icons that left
    /// the radius.
    /// </summary>
    HashSet<Collider> cachedColliders = new HashSet<Collider>();

    public MapCameraColliderHandler(Contexts contexts)
    {
        mapCameraEntities = contexts.view.GetGroup(ViewMatcher
            .AllOf(ViewMatcher.MapCamera)
            .NoneOf(ViewMatcher.Inactive));
        mapIconEntities = contexts.gUI.GetGroup(GUIMatcher.MapIcon);
    }

    public void Execute()
    {
        if (Contexts.sharedInstance.gUI.hasMapInteractionMode
            && Contexts.sharedInstance.gUI.mapInteractionMode.value == MapInteractionMode.Touch)
        {
            return;
        }
        foreach (var mapCamEntity in mapCameraEntities)
        {
            // Leaving the map panel empties both the cache and the candidates, and the return ends
            // the whole Execute, not just this camera.
            if (!Contexts.sharedInstance.gUI.mapPanel.value.inFocus)
            {
                cachedColliders.Clear();
                mapCamEntity.mapIconSnapCandidates.value.Clear();
                return;
            }
            //Check inputEntities
            if (Contexts.sharedInstance.input.GetEntityWithInputAxis(0) == null)
            {
                return;
            }
            Transform focusTarget = mapCamEntity.mapCamera.value.followTarget;
            // Starts as a copy of last frame's cache, and each collider found again is removed, so
            // what remains has left. E.g. cache {A, B} and hits {B, C}: A is dropped and
            // deselected, and the cache ends as {B, C}.
            List<Collider> coyoteColliders = new List<Collider>();
            coyoteColliders.AddRange(cachedColliders);
            int capacity = 16;
            // At most 16 colliders come back per frame; the fresh array leaves unused slots null,
            // and the loop skips them.
            Collider[] nearbyColliders = new Collider[capacity];
            int collidersPresent = Physics.OverlapSphereNonAlloc(focusTarget.transform.position,
            AddressableSingletonScriptableObject<GameConfig>.Instance.mapConfig.mapCameraColliderRadius,
            nearbyColliders,
            LayerMask.GetMask("UI"));
            if (collidersPresent > 0)
            {
                for (int i = 0; i < capacity; i++)
                {
                    var icon = nearbyColliders[i];
                    if (icon != null)
                    {
                        // Colliders with no matching map icon entity are ignored and never cached.
                        GUIEntity e = Contexts.sharedInstance.gUI.GetEntityWithMapIconWorldCollider(icon);
                        if (e != null)
                        {
                            mapCamEntity.mapIconSnapCandidates.value.Add(e.mapIcon.value);
                            cachedColliders.Add(icon);

                            if (coyoteColliders.Contains(icon))
                            {
                                coyoteColliders.Remove(icon);
                            }
                        }
                    }
                }
            }
            
            foreach (var missingIcon in coyoteColliders)
            {
                cachedColliders.Remove(missingIcon);
                GUIEntity e = Contexts.sharedInstance.gUI.GetEntityWithMapIconWorldCollider(missingIcon);
                if (e != null)
                {
                    mapCamEntity.mapIconSnapCandidates.value.Remove(e.mapIcon.value);
                    foreach (var g in Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.PlayerUIButtonSelection))
                    {
                        if (g.playerUIButtonSelection.button == e.mapIcon.value)
                        {
                            g.playerUIButtonSelection.button = null;
                        }
                    }
                    e.mapIcon.value.Deselect();
                }
            }
        }
    }
}
