/*
 * PlayMaker action that plays the config's camera shake and applies its input vibration to both
 * motors through SetVibrationToAll, then finishes. A null config only finishes.
 */
using HutongGames.PlayMaker;
using ProjectStar;
using ProjectStar.Haptics;

[ActionCategory("Custom - Camera")]
public class CameraShakeCamera : FsmStateAction
{
    public CameraShakeConfig cameraShakeConfig;

    public override void OnEnter()
    {
        if (cameraShakeConfig != null)
        {
            cameraShakeConfig.ShakeCamera();

            Contexts.sharedInstance.input.SetVibrationToAll(cameraShakeConfig.inputVibration, Motor.BothMotor);
        }

        Finish();
    }
}
