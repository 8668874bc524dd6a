/*
 * When an entity with timed buffs becomes culled or visually culled, this ends and removes all its
 * finite buffs at once instead of ticking them. Each buff gets its end callback and a removal
 * event, and is then returned to the shared pool. Infinite buffs are kept. TimedBuffHandler skips
 * culled entities, so this system is what clears their buffs.
 */
using System.Collections.Generic;
using Entitas;
using Gardaro;
using UnityEngine;

public class TimedBuffCulledHandler : ReactiveSystem<GameEntity>
{
    public TimedBuffCulledHandler(Contexts contexts) : base(contexts.game) { }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            var buffs = e.timedBuff.list;
            // Walks backwards so removals don't shift the entries still to be visited.
            for (int i = buffs.Count - 1; i >= 0; --i)
            {
                var buff = buffs[i];

                if (buff.infiniteDuration)
                {
                    continue;
                }
                if (buff.behavior is IBuffEnd buffEnd)
                {
                    buffEnd.OnBuffEnd(buff, e);
                }
                buffs.Remove(buff);
                e.timedBuff.buffRelay.Dispatch(BuffEventType.REMOVED);
                AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool<CombatTimedBuff>(buff);
            }
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        // Entities that lost the buff or are no longer culled, and those with an empty buff list,
        // are skipped.
        return entity.hasTimedBuff && (entity.isCulledVisuals || entity.isCulled) && entity.timedBuff.list.Count > 0;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.TimedBuff).AnyOf(GameMatcher.CulledVisuals, GameMatcher.Culled));
    }
}
