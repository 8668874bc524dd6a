/*
 * Treats a Rewired controller type as keyboard-and-mouse when it is Keyboard or Mouse.
 */
using UnityEngine;
using Rewired;

public static class RewiredExtensions
{
    public static bool IsKBM(this ControllerType controllerType)
    {
        return controllerType == ControllerType.Keyboard || controllerType == ControllerType.Mouse;
    }
}
