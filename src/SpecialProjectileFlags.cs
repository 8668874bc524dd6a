using System;

/// <summary>
/// Special rules for a projectile.
/// </summary>
[Flags]
public enum SpecialProjectileFlags
{
    DONT_HIT_LAND_TARGETS = 1 << 0,
}
