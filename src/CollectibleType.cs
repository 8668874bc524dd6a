/*
 * Three collectible kinds, gold, experience and crystal, with GOLD as the zero default.
 */
using UnityEngine;

public enum CollectibleType
{
    GOLD,
    EXP,
    CRYSTAL,
}
