using System;

/// <summary>
/// Ship movement feedbacks playing at the moment.
/// </summary>
[Flags]
public enum ShipFeedbackState
{
    None = 0,
    ShipSail = 1 << 0,
    ShipTilt = 1 << 1,
    ShipBoost = 1 << 2,
}
