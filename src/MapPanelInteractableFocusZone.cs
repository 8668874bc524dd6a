/*
 * Pointer handler for the map area. A press refocuses an unfocused map panel for the player ID
 * from GetKBMPlayerID and marks the focus-zone touch active until release. Presses are ignored
 * while a linked inventory tab other than Map is selected.
 */
using Gardaro;
using UnityEngine;
using UnityEngine.EventSystems;

public class MapPanelInteractableFocusZone : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        if (Contexts.sharedInstance.gUI.hasUIInventoryTabLink &&
            Contexts.sharedInstance.gUI.uIInventoryTabLink.tabBtn.tabLink != GenericTabType.Map)
        { return; }

        if (Contexts.sharedInstance.gUI.hasMapPanel && !Contexts.sharedInstance.gUI.mapPanel.value.inFocus)
        {
            MapHelper.RefocusOnMapPanel(SingletonMonoBehaviour<ControllerManager>.Instance.GetKBMPlayerID());
        }

        Contexts.sharedInstance.gUI.isMapPanelInteractableFocusZoneTouchActive = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Contexts.sharedInstance.gUI.isMapPanelInteractableFocusZoneTouchActive = false;
    }
}
