namespace ProjectStar.Haptics
{
    /// <summary>
    /// The controller's vibration motors, as flags so that one command can drive both.
    /// </summary>
    [System.Flags]
    public enum Motor
    {
        LeftMotor = 1,
        RightMotor = 2,
        BothMotor = LeftMotor | RightMotor
    }
}
