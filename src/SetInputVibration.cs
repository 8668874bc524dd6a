/*
 * PlayMaker action that sends a vibration to all inputs. It plays either a named preset on both
 * motors or, when the preset is Custom, rotational data built from the intensity, duration and
 * fade fields on the chosen motor.
 */
using ProjectStar.Haptics;
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Custom - Input")]
public class SetInputVibration : FsmStateAction
{
    public ProjectStar.Haptics.Motor motor = ProjectStar.Haptics.Motor.BothMotor;
    /// <summary>
    /// These HideIf predicates hide the custom fields in the inspector whenever a preset other than
    /// Custom is selected.
    /// </summary>
    [HideIf("IsCurrentIntensityNotCustom")]
    public string name;
    public VibrationPresetReferences vibrationPreset = VibrationPresetReferences.Custom;

    [HideIf("IsCurrentIntensityNotCustom")]
    public float intensity = 0.3f;
    
    [UnityEngine.Tooltip("Duration to play the vibration.")]
    [HideIf("HideDuration")]
    public float duration = 0.2f;
    
    [UnityEngine.Tooltip("Duration to fade in vibration intensity.")]
    [HideIf("HideFadeDuration")]
    public float fadeInDuration;
    
    [UnityEngine.Tooltip("Duration to fade out vibration intensity.")]
    [HideIf("HideDuration")]
    public float fadeOutDuration;

    public override void OnEnter()
    {
        var context = Contexts.sharedInstance.input;

        if (IsCurrentIntensityNotCustom())
        {
            // The preset path ignores motor and every custom field and always targets both motors.
            context.SetVibrationToAll(vibrationPreset, ProjectStar.Haptics.Motor.BothMotor, -1);
            Finish();
            return;
        }


        // Only the rotational part of the new data is filled in, from the four custom fields.
        var vibrationData = new VibrationData();
        var rotateData = vibrationData.rotationalData;

        rotateData.intensity = intensity;
        rotateData.duration = duration;
        rotateData.fadeInDuration = fadeInDuration;
        rotateData.fadeOutDuration = fadeOutDuration;

        context.SetVibrationToAll(
            vibrationData,
            motor,
            -1
        );
        Finish();
    }

    public bool HideFadeDuration()
    {
        return IsCurrentIntensityNotCustom();
    }

    public bool HideDuration()
    {
        return IsCurrentIntensityNotCustom();
    }

    /// <summary>
    /// This one check drives all the HideIf predicates and the branch in OnEnter.
    /// </summary>
    public bool IsCurrentIntensityNotCustom()
    {
        return vibrationPreset != VibrationPresetReferences.Custom;
    }
}
