/*
 * Asset that stores vibration presets in a serialized dictionary keyed by preset name. GetPreset
 * looks up a preset for a player using the name of the enum reference. When a preset enables
 * overrides, the player's last active Rewired controller is checked against each override's
 * controller type and platform, and the first match's rumble replaces the default data. Null is
 * returned when vibration is disabled, the reference is None or has no entry, or no active
 * controller can be found.
 */
using UnityEngine;
using UnityEngine.Serialization;
using ProjectStar.Haptics;
using System;

[Serializable]
public class VibrationSettings
{
    public VibrationData vibrationData;
    public bool overrideVibrationData;
    /// <summary>
    /// Read only when overrideVibrationData is set, and searched in array order, so earlier entries
    /// take priority.
    /// </summary>
    public OverrideVibrationEffect[] overrideEffects;
}

[Serializable]
public class ControllerFeedbackConfig : ScriptableObject
{
    
    public bool enableVibration;

    [SerializeField] bool debugEnabled;

    [Tooltip("Clip that is used for linear vibration for Dualsense.")]
    public AudioClip linearVibrationClip;

    [Range(0, 1)]
    public float minVibrationIntensity = 0.01f;

    [Serializable]
    
    class PresetContainer : UnitySerializedDictionary<string, VibrationSettings> { }

    [SerializeField]
    private PresetContainer presets;

    public VibrationData GetPreset(VibrationPresetReferences reference, int playerId)
    {
        // Presets are keyed by the enum member's name through ToString, so the dictionary keys
        // must match those names exactly.
        if (!enableVibration || reference == VibrationPresetReferences.None || !presets.ContainsKey(reference.ToString()))
        {
            return null;
        }
        
        var vibrationSettings = presets[reference.ToString()];

        return RetrieveOverridePreset(vibrationSettings, playerId);
    }

    private VibrationData RetrieveOverridePreset(VibrationSettings vibrationSettings, int playerId)
    {
        if (vibrationSettings.overrideVibrationData)
        {
            var controller = Rewired.ReInput.players.GetPlayer(playerId).controllers.GetLastActiveController();

            // When overrides are enabled and no controller is active, the result is null, not the
            // preset's default vibrationData.
            if (controller == null)
            {
                Debug.Log($"Trying to get last active controller player {playerId} ... but not found.");
                return null;
            }

            var overridePreset = vibrationSettings.overrideEffects;

            foreach (OverrideVibrationEffect option in overridePreset)
            {
                // Entries of type None are skipped, because GetControllerGuid would return
                // Guid.Empty for them.
                if (option.controllerType != ControllerType.None)
                {
                    // HasFlag is true only when every bit of option.platform is also set in
                    // devicePlatform, so an option platform of zero matches any platform; the
                    // hardware GUID must match too.
                    if ((ApplicationExtensions.devicePlatform.HasFlag(option.platform)) && 
                    (GetControllerGuid(option.controllerType) == controller.hardwareTypeGuid))
                    {
                        return option.rumble;
                    }
                }
            }

        }
        // Reached when overrides are off or when no override entry matches both platform and
        // controller.
        return vibrationSettings.vibrationData;
    }

    /// <summary>
    /// Maps each listed ControllerType to its Rewired hardware GUID constant; any other value,
    /// including None, gives Guid.Empty.
    /// </summary>
    private System.Guid GetControllerGuid(ControllerType controllerType)
    {
        switch (controllerType)
        {
            case ControllerType.Dualshock4:
                return Constants.RewiredControllerGuids.dualshock4;

            case ControllerType.DualSense:
                return Constants.RewiredControllerGuids.dualsense;

            case ControllerType.Xbox360:
                return Constants.RewiredControllerGuids.xbox360Controller;
                
            case ControllerType.XboxOne:
                return Constants.RewiredControllerGuids.xboxOneController;

            case ControllerType.JoyconHandheld:
                return Constants.RewiredControllerGuids.joyconHandheld;
            
            case ControllerType.JoyconDual:
                return Constants.RewiredControllerGuids.joyconDual;

            case ControllerType.JoyconLeft:
                return Constants.RewiredControllerGuids.joyconLeft;

            case ControllerType.JoyconRight:
                return Constants.RewiredControllerGuids.joyconRight;
            
            case ControllerType.SwitchPro:
                return Constants.RewiredControllerGuids.switchProController;

            default: return System.Guid.Empty;
        }
    }
}
