/*
 * Each frame, counts down the timed buffs of every entity that is not culled and fires tick
 * callbacks at each buff's tick interval. Finite buffs that have expired are ended, removed and
 * pooled. Culled entities are left to TimedBuffCulledHandler.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Gardaro;
using UnityEngine;

public class TimedBuffHandler : IExecuteSystem
{
    IGroup<GameEntity> entities;
    GameContext context;

    public TimedBuffHandler(Contexts contexts)
    {
        context = contexts.game;

        entities = context.GetGroup(GameMatcher.AllOf(GameMatcher.TimedBuff).NoneOf(GameMatcher.CulledVisuals, GameMatcher.Culled));
    }

    public void Execute()
    {
        foreach (var entity in entities)
        {
            var buffs = entity.timedBuff.list;
            for (int i = buffs.Count - 1; i >= 0; --i)
            {
                var buff = buffs[i];

                buff.duration -= Time.deltaTime;

                if (buff.behavior is IBuffTick buffTick)
                {
                    buff.currTickCooldown -= Time.deltaTime;
                    // Fires one tick per elapsed interval, so a long frame can fire several.
                    // Example: cooldown 0.1, tickFrequency 0.25 and delta 0.6 give -0.5. Ticks
                    // then fire at -0.5, -0.25 and 0, and the cooldown ends at 0.25 after three
                    // ticks.
                    while (buff.currTickCooldown <= 0)
                    {
                        buffTick.OnBuffTick(buff, entity);
                        buff.currTickCooldown += buff.tickFrequency;
                    }
                }

                if (buff.duration <= 0 && !buff.infiniteDuration)
                {
                    if (buff.behavior is IBuffEnd buffEnd)
                    {
                        buffEnd.OnBuffEnd(buff, entity);
                    }
                    buffs.Remove(buff);
                    entity.timedBuff.buffRelay.Dispatch(BuffEventType.REMOVED);
                    AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool<CombatTimedBuff>(buff);
                }
            }
        }
    }
}
