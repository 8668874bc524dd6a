using Entitas;
using System.Collections.Generic;
using UnityEngine;

public class BuffBehavior : ScriptableObject
{
    /// <summary>
    /// Specifies if the buff can be stacked
    /// </summary>
    public bool stackable;
    public bool refreshAllDurationOnStack;

    [SerializeField]
    private int maxStacks;

    /// <summary>
    /// The maximum amount of stacks of this buff, this value will always return 1 if the buff is not stackable
    /// </summary>
    public int MaxStacks => stackable ? maxStacks : 1;

    [Tooltip("If set to true, buff will not apply if the attack is blocked. Note that this only applies to buffs targeted towards enemies.")]
    public bool blockable;


    /// <summary>
    /// One VFX per buffVfx name per target. The tracker is keyed by name, so a second buff with the
    /// same VFX adds nothing.
    /// </summary>
    protected void AttachBuffVfx(CombatTimedBuff buff, GameEntity target)
    {
        if (buff.buffVfx != null && target.hasAttachedVfxTracker && !target.attachedVfxTracker.value.ContainsKey(buff.buffVfx.name))
        {
            var obj = VFXFactory.CreateSelfContainedVFX(
                identifier: buff.buffVfx.name,
                position: target.transform.value.position,
                parent: target.transform.value);

            target.attachedVfxTracker.value.Add(buff.buffVfx.name, obj);
        }
    }

    /// <summary>
    /// Sets the animator's "Dead" flag instead of destroying the object. This requires a tracked
    /// entry under that name and an Animator on it.
    /// </summary>
    protected void DetachBuffVfx(CombatTimedBuff buff, GameEntity target)
    {
        if (buff.buffVfx != null && target.hasAttachedVfxTracker)
        {
            var obj = target.attachedVfxTracker.value[buff.buffVfx.name];
            var animator = obj.GetComponent<UnityEngine.Animator>();
            animator.SetBool("Dead", true);

            target.attachedVfxTracker.value.Remove(buff.buffVfx.name);
        }
    }
}
