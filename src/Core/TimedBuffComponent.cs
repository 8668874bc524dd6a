/*
 * Holds an entity's timed buffs together with a relay for buff event types.
 */
using System.Collections.Generic;
using Entitas;
using Sigtrap.Relays;

namespace Core
{
    [Game, Combat]
    public class TimedBuffComponent : IComponent
    {
        public List<CombatTimedBuff> list;
        public Relay<BuffEventType> buffRelay;
    }
}
