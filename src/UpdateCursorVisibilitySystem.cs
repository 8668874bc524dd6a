/*
 * Each frame, hides the cursor after mouse inactivity. While the Cursor component is enabled, any
 * mouse movement shows the cursor and records the time. With no movement it hides once more than 2
 * seconds pass, so a move at 10 hides it after 12. Arcade mode shows it whenever a mouse is
 * present.
 */
using UnityEngine;
using Entitas;
using UnityEngine.UI;

public sealed class UpdateCursorVisibilitySystem : IExecuteSystem
{
    InputContext inputContext;

    float mouseMovedTime;
    const float mouseHideTime = 2;

    public UpdateCursorVisibilitySystem(Contexts contexts)
    {
        inputContext = contexts.input;
    }

    public void Execute()
    {
        if (inputContext.inputSystemType.value == InputSystemType.Arcade)
        {
            if (GameplayHelper.HasMouseInput())
            {
                Cursor.visible = true; // always render hit box for arcade games
            }
        }
        else if (inputContext.cursor.enabled)
        {
            if (Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0)
            {
                mouseMovedTime = Time.time;
                if (GameplayHelper.HasMouseInput())
                {
                    Cursor.visible = true;
                }
            }
            else if (Time.time > mouseMovedTime + mouseHideTime)
            {
                Cursor.visible = false;
            }
        }
        else
        {
            Cursor.visible = false;
        }
    }
}
