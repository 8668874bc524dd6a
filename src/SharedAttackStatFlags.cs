/*
 * Wraps AttackStatFlags bits as a shared variable. The implicit conversion lets a plain flag value
 * such as STR | DEF, which is 5, be assigned wherever a SharedAttackStatFlags is expected,
 * creating a new wrapper each time.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[Flags]
public enum AttackStatFlags
{
    None = 0,
    STR = 1 << 0,
    MAGIC = 1 << 1,
    DEF = 1 << 2,
}

[System.Serializable]
public class SharedAttackStatFlags : SharedVariable<AttackStatFlags>
{
    public static implicit operator SharedAttackStatFlags(AttackStatFlags value) { return new SharedAttackStatFlags { mValue = value }; }
}
