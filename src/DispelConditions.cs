/*
 * Dispel condition bit flags; beyond NONE, only ON_KNOCKBACK (bit 0) is defined.
 */
using System;
using UnityEngine;

[Flags]
public enum DispelConditions
{
    NONE = 0,
    ON_KNOCKBACK = 1 << 0,
}
