/*
 * Touch pad and joystick callback handlers that write the reported stick positions, pad values and
 * touch start and end events to the Unity console.
 */
using UnityEngine;

public class CustomTouchController : MonoBehaviour
{
    public void LeftTouchPad_OnValueChanged(Vector2 vector)
    {
        // The x and y components are logged separately as floats.
        Debug.Log(string.Format("LeftTouchPad_OnValueChanged {0}, {1}", vector.x, vector.y));
    }

    public void LeftTouchRegion_OnVisibilityChanged()
    {
    }

    public void Joystick_OnValueChanged(Vector2 vector)
    {
    }

    public void Joystick_OnStickPositionChanged(Vector2 vector)
    {
        Debug.Log(string.Format("Joystick_OnStickPositionChanged {0}, {1}", vector.x, vector.y));
    }

    public void Joystick_OnTouchStarted()
    {
        Debug.Log("Joystick_OnTouchStarted");
    }

    public void Joystick_OnTouchEnded()
    {
        Debug.Log("Joystick_OnTouchEnded");
    }
}
