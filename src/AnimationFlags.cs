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
}
