using UnityEngine;

/// <summary>
/// Virtual touch pad over part of the screen (a TouchKit recognizer, limited to boundaryFrame). Its
/// offset eases back to rest over smoothTime while no finger is down.
/// </summary>
public abstract class TouchPadRecognizer : TKAbstractGestureRecognizer
{
    public float smoothTime;
    public float deltaMovementRequiredForConsiderationCm;

    public Vector2 offset { get; private set; }

    float velocityX, velocityY;

    /// <summary>
    /// Called once a frame by its owner.
    /// </summary>
    public void ManualUpdate()
    {
        if (Input.touchCount == 0)
        {
            offset = new Vector2(Mathf.SmoothDamp(offset.x, 0f, ref velocityX, smoothTime),
                Mathf.SmoothDamp(offset.y, 0f, ref velocityY, smoothTime));
        }
    }
}

public class LeftTouchPadRecognizer : TouchPadRecognizer { }

public class RightTouchPadRecognizer : TouchPadRecognizer { }
