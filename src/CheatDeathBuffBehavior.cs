/*
 * At start this makes the target invulnerable, casts the optional tint and attaches the VFX. At
 * end it clears invulnerability and detaches the VFX, but nothing here removes the tint.
 */
using Entitas;
using UnityEngine;

[HideBuffStart]
[HideBuffEnd]
[BuffHasVfx]
public class CheatDeathBuffBehavior : BuffBehavior, IBuffStart, IBuffEnd
{
    public TintSourceEffect tint;

    public void OnBuffStart(CombatTimedBuff buff, GameEntity target)
    {
        target.isInvulnerable = true;

        // HACK: Permanent tint until player death
        if (tint != null)
        {
            tint.CastTint(target);
        }

        AttachBuffVfx(buff, target);
    }

    public void OnBuffEnd(CombatTimedBuff buff, GameEntity target)
    {
        target.isInvulnerable = false;

        DetachBuffVfx(buff, target);
    }
}
