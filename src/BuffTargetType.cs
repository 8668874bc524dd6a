/*
 * Bit flags for buff targets; ENEMIES and ALLIES can combine, giving 3 for both.
 */
using System;
using UnityEngine;

[Flags]
public enum BuffTargetType
{
    NONE = 0,
    ENEMIES  = 1 << 0,
    ALLIES = 1 << 1,
}
