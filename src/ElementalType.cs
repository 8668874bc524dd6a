/*
 * Element bit flags that combine; for example, Fire | Ice is 3, and Physical takes bit 4.
 */
using UnityEngine;
using System;

[Flags]
public enum ElementalType
{
    None = 0,
    Fire = 1 << 0,
    Ice = 1 << 1,
    Thunder = 1 << 2,
    Arcane = 1 << 3,
    Physical = 1 << 4
}
