// Stand-in for Rewired's enums (Rewired.ControllerType, AxisRange, Pole, InputActionEventType ..., Rewired.Platforms.Platform).
using System;

namespace Rewired
{
    public enum ControllerType
    {
        Keyboard,
        Mouse,
        Joystick,
        Custom,
    }

    public enum ControllerElementType
    {
        Axis,
        Button,
    }

    [Flags]
    public enum InputActionType
    {
        Axis = 1,
        Button = 2,
    }

    /// <summary>The part of an axis an element map covers.</summary>
    [Flags]
    public enum AxisRange
    {
        Full = 0,
        Positive = 1,
        Negative = 2,
    }

    public enum Pole
    {
        Positive,
        Negative,
    }

    [Flags]
    public enum ModifierKeyFlags
    {
        None = 0,
    }

    public enum UpdateLoopType
    {
        Update,
    }

    /// <summary>When an input event delegate is called for an action (see Player.AddInputEventDelegate).</summary>
    public enum InputActionEventType
    {
        /// <summary>Every frame while the button is down.</summary>
        ButtonPressed,
        /// <summary>The frame the button goes down.</summary>
        ButtonJustPressed,
        /// <summary>The frame the button goes up.</summary>
        ButtonJustReleased,
        /// <summary>Every frame while the button is up.</summary>
        ButtonUnpressed,
        /// <summary>The frame it goes down, then every 1/buttonRepeatRate s once held buttonRepeatDelay s.</summary>
        ButtonRepeating,
        /// <summary>The frame the button has been held the time given as the delegate's first argument.</summary>
        ButtonJustPressedForTime,
        /// <summary>The frame the button has been held buttonLongPressTime.</summary>
        ButtonJustLongPressed,
        /// <summary>The frame the button goes up after a press shorter than buttonShortPressExpiresIn (0: any length).</summary>
        ButtonShortPressJustReleased,
        /// <summary>The frame the axis goes negative.</summary>
        NegativeButtonJustPressed,
        /// <summary>As ButtonRepeating, for the negative side of the axis.</summary>
        NegativeButtonRepeating,
    }
}

namespace Rewired.Platforms
{
    public enum Platform
    {
        Unknown,
        WindowsPlayer,
        MacOSXPlayer,
        PS4,
        Switch,
        iPhonePlayer,
    }
}
