using System;

/// <summary>
/// Bit flags; a state may combine several restrictions with bitwise OR.
/// </summary>
[GameAttribute]
[Flags]
public enum AnimationFlags
{
    None = 0,
    CannotMove = 1 << 0,
    CannotAttack = 1 << 1,
    CannotRoll = 1 << 2,
    CanCombo = 1 << 3,
    CanAdvancedCombo = 1 << 4,
    CanDashAttack = 1 << 5,
    CannotGetHit = 1 << 6,
    CannotGetKnockback = 1 << 7,
    CannotChangeFacing = 1 << 8,
    CannotTakeDamage = 1 << 9,
    CannotCastSpell = 1 << 10,
    CannotFlinch = 1 << 11,
    // States that movement code clears when it ends them; bits of their own above the blocks.
    InWater = 1 << 12,
    HitStop = 1 << 13,
    Blocking = 1 << 14,
    Rolling = 1 << 15,
    DodgeStun = 1 << 16,
    Dodge = 1 << 17,
    Strike = 1 << 18,
    StrikeStun = 1 << 19,
    ClassThrow = 1 << 20,
    EnrageFlash = 1 << 21,
    Pickup = 1 << 22,
    Bash = 1 << 23,
    Block = 1 << 24,
    Down = 1 << 25,
    IS_USING_SPELL = 1 << 26,

    // The bits to clear for the entity to be able to act again.
    CAN_MOVE_MASK = CannotMove,
    CAN_ATTACK_MASK = CannotAttack,
    CAN_ROLL_MASK = CannotRoll,
    CAN_GET_HIT_MASK = CannotGetHit,
    CAN_GET_KNOCKBACK_MASK = CannotGetKnockback,
    CAN_TAKE_DAMAGE_MASK = CannotTakeDamage,
    CAN_CAST_SPELL_MASK = CannotCastSpell,
}
