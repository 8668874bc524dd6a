/*
 * Holds the knockback distance, duration and easing read by ApplyKnockback, plus a flag that
 * exempts death knockbacks from monster traits and multipliers.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Core
{
    [Combat]
    public class KnockbackComponent : IComponent
    {
        public float distance;
        public float duration;
        public EasingFunction.Ease ease;
    }
    
    [Combat]
    public class DeathKnockbackComponent : IComponent { }
}
