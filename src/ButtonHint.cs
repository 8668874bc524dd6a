/*
 * Resolves the controller glyph for a named input action through Rewired: RefreshGlyph looks up
 * the player, the last controller they used and the action, and ShowGlyphHelper turns these into a
 * sprite.
 */
using Rewired;
using UnityEngine;
using UnityEngine.UI;

public class ButtonHint : MonoBehaviour
{
    [Tooltip("what input action am I hinting")]
    public string targetActionName;

    public void RefreshGlyph(int playerID)
    {
        var player = ReInput.players.GetPlayer(playerID);
        var lastActive = player.controllers.GetLastActiveController();
        var action = ReInput.mapping.GetAction(targetActionName);

        Sprite newSprite;
        string textName;

        ShowGlyphHelper(player, lastActive, action, out newSprite, out textName);
    }

    void ShowGlyphHelper(Player p, Controller controller, InputAction action, out Sprite displaySprite, out string displayTextName)
    {
        // Outputs default to null and an empty name. A missing player, controller, action or
        // element map, or a controller that is not a joystick, returns with these defaults.
        displaySprite = null;
        displayTextName = "";

        if (p == null)
        {
            return;
        }

        if (controller == null)
        {
            return;
        }

        if (action == null)
        {
            return;
        }

        // Get the first element map that matches the controller and action
        var elementMap = p.controllers.maps.GetFirstElementMapWithAction(controller, action.id, true);
        if (elementMap == null)
        {
            return;
        }

        if (controller.type != ControllerType.Joystick)
        {
            return;
        }

        // The glyph is looked up by the joystick's hardware type GUID, the mapped element id and
        // its axis range.
        displaySprite  = ProjectStar.Data.ControllerGlyphs.Instance.GetGlyph((controller as Joystick).hardwareTypeGuid, elementMap.elementIdentifierId, elementMap.axisRange);
    }
}
