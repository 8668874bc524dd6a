/*
 * Target bit flags; ENEMIES, ALLIES and SELF combine, so all three together make 7.
 */
using System;

[Flags]
public enum CombatTargets
{
    NONE = 0,
    ENEMIES = 1 << 0,
    ALLIES = 1 << 1,
    SELF = 1 << 2,
}
