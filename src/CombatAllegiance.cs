/*
 * Allegiance bit flags; BOTH is PLAYER | ENEMY, which equals 3.
 */
using System;

[Flags]
public enum CombatAllegiance
{
    NONE = 0,
    PLAYER = 1 << 0,
    ENEMY = 1 << 1,
    BOTH = PLAYER | ENEMY,
}
