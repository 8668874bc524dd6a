namespace ProjectStar.Haptics
{
    /// <summary>
    /// Controller models a vibration override can target; flags, so one override can name several.
    /// </summary>
    [System.Flags]
    public enum ControllerType
    {
        None = 0,
        Dualshock4 = 1 << 0,
        DualSense = 1 << 1,
        Xbox360 = 1 << 2,
        XboxOne = 1 << 3,
        JoyconHandheld = 1 << 4,
        JoyconDual = 1 << 5,
        JoyconLeft = 1 << 6,
        JoyconRight = 1 << 7,
        SwitchPro = 1 << 8,
    }
}
