/*
 * Bit flags that describe a single combat event, one bit each from bit 0 to bit 27, so any mix can
 * be stored in one value. For example, CRITICAL_HIT | TARGET_DEAD is 4 | 2 = 6. Bits 28 to 31 of
 * the int are still free.
 */
using System;

[Flags]
public enum CombatEventFlags
{
    NONE = 0,
    HIT_SHIELD = 1 << 0,
    TARGET_DEAD = 1 << 1,
    CRITICAL_HIT = 1 << 2,
    TARGET_WEAK_TO_ATTACK = 1 << 3,
    TARGET_RESISTANT_TO_ATTACK = 1 << 4,
    DAMAGE_NEGATED = 1 << 5,
    IS_MAGICAL_ATTACK = 1 << 6,
    IS_WEAK_HIT = 1 << 7,
    NO_FLINCH = 1 << 8,
    NO_TINT_ON_HIT = 1 << 9,
    LIGHT_ATTACK = 1 << 10,
    IS_TRAP_DAMAGE = 1 << 11,
    SOURCE_IS_PLAYER_SHIP = 1 << 12,
    NO_HIT_VFX = 1 << 13,
    DUPLICATED_ATTACK = 1 << 14,
    IS_PLAYER_ATTACK = 1 << 15,
    NO_HIT_RUMBLE = 1 << 16,
    IS_HEALING = 1 << 17,
    IS_FIXED_VALUE = 1 << 18,
    TARGET_IS_WATER_BASED = 1 << 19,
    IS_ATTACK_FROM_GUN = 1 << 20,

    ATTACK_NO_LIFESTEAL = 1 << 21,
    ATTACK_IS_UNBLOCKABLE = 1 << 22,

    TARGET_IS_BURNING = 1 << 23,

    TARGET_HAS_BARRIER = 1 << 24,

    LIFESTEAL_ALREADY_PROCESSED = 1 << 25,
    ATTACK_BYPASSES_IFRAMES = 1 << 26,
    FURRIENDLY_SHIP = 1 << 27,
}
