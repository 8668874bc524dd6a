using System;

/// <summary>
/// Abilities unlocked by the developer settings.
/// </summary>
[Flags]
public enum UnlockFlags
{
    DashAttack = 1 << 0,
}
