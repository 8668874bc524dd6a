/*
 * Animation event that raises a camera shake in the view context and vibrates both motors for all
 * inputs.
 */
using Entitas;
using Entitas.Unity;
using UnityEngine;

public class CameraAnimationEventBehaviour : MonoBehaviour
{
    public void Camera_Shake(CameraShakeConfig cameraShakeConfig)
    {
        Contexts.sharedInstance.view.CreateCameraShakeEvent(cameraShakeConfig);
        Contexts.sharedInstance.input.SetVibrationToAll(cameraShakeConfig.inputVibration, ProjectStar.Haptics.Motor.BothMotor, -1);
    }
}
