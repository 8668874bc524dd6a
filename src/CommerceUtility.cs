/*
 * Clears a button's confirm state and then adds the Selected flag to its state.
 */
using UnityEngine;

public static class CommerceUtility
{
    public static void OpenStorePage(UIButton button, int playerIndex)
    {
        button.DeselectConfirm();
        button.buttonState |= UIButton.ButtonState.Selected;
    }
}
