/*
 * Picks the TextMeshPro sprite set that matches a player's input device, so rich-text prompts show
 * keyboard, PlayStation, Xbox or Switch glyphs. Rewired supplies the player, and the method checks
 * the given controller, or else the player's last active one.
 */
using UnityEngine;
using Rewired;
using TMPro;

[System.Serializable]
public class RichTextSpriteAssetReference : AddressableSingletonScriptableObject<RichTextSpriteAssetReference>
{
    public TMP_SpriteAsset keyboardSprites;
    public TMP_SpriteAsset switchControllerSprites;
    public TMP_SpriteAsset ps4controllerSprites;
    public TMP_SpriteAsset ps5controllerSprites;
    public TMP_SpriteAsset xboxControllerSprites;

    public TMP_SpriteAsset GetCurrPlatformSprites(int playerId = 0, Controller specificController = null)
    {
        var player = ReInput.players.GetPlayer(playerId);
        // An unknown player id falls back to keyboard sprites.
        if (player == null) return keyboardSprites;

        var lastActiveController = player.controllers.GetLastActiveController();
        var controller = specificController ?? lastActiveController;

        // A missing controller, or any controller that is not a joystick such as a keyboard or
        // mouse, gives keyboard sprites.
        if (controller == null || !controller.type.Equals(ControllerType.Joystick)) return keyboardSprites;

        if (controller.hardwareTypeGuid == Constants.RewiredControllerGuids.dualsense) return ps5controllerSprites;
        
        if (controller.hardwareTypeGuid == Constants.RewiredControllerGuids.dualshock4) return ps4controllerSprites;
        
        if (controller.hardwareTypeGuid == Constants.RewiredControllerGuids.xbox360Controller || controller.hardwareTypeGuid == Constants.RewiredControllerGuids.xboxOneController)
            return xboxControllerSprites;
        
        // All four Joy-Con modes and the Pro Controller share the single Switch set.
        if (controller.hardwareTypeGuid == Constants.RewiredControllerGuids.joyconLeft ||
            controller.hardwareTypeGuid == Constants.RewiredControllerGuids.joyconRight  ||
            controller.hardwareTypeGuid == Constants.RewiredControllerGuids.joyconDual  ||
            controller.hardwareTypeGuid == Constants.RewiredControllerGuids.joyconHandheld  ||
            controller.hardwareTypeGuid == Constants.RewiredControllerGuids.switchProController)
            return switchControllerSprites;
        
        // Any joystick hardware not matched above gets Xbox glyphs.
        return xboxControllerSprites;
    }
}
