/*
 * Declares mana data: a gauge for game and combat entities, a mana-change event, a not-enough-mana
 * event and a per-entity regeneration amount. The entities carrying either event are destroyed by
 * the generated cleanup.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Core
{
    [Combat, Game]
    public class ManaComponent : IComponent
    {
        public ValueGauge value;
    }

    [Combat]
    [Event(EventTarget.Any), Cleanup(CleanupMode.DestroyEntity)]
    public class UpdatedManaEventComponent : IComponent
    {
        public int prevValue;
        public int newValue;
    }
    
    [Combat, Cleanup(CleanupMode.DestroyEntity)]
    public class NotEnoughManaEventComponent : IComponent
    {
        public int requiredMana;
    }

    [Combat]
    public class ManaRegenComponent : IComponent
    {
        public int value;
    }
}
