using Gardaro;
using ProjectStar;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UISliderButton : UIButton
{
    public override void OnPointerEnter(PointerEventData eventData)
    {
        // The keyboard and mouse player's index is used by default, so hovering selects for that
        // player.
        int playerIndex = SingletonMonoBehaviour<ControllerManager>.Instance.GetKBMPlayerID();

        if (Contexts.sharedInstance.gUI.isSinglePlayerUIInteractionMode)
        {
            //  Instead of detecting if a given KBM is active,
            //  simply set KBM index to 0,
            //  as multiplayer is turned off during update game settings where this slider is used
            playerIndex = 0;
        }

        Select(playerIndex, true);
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        Deselect();
    }
}
