using Entitas;

namespace Core
{
    /// <summary>
    /// Entitas system group. Performs behaviour for aoe
    /// </summary>
    public class AoeSystems : Feature
    {
        /// <summary>
        /// Order matters: lifetime first, so an expired AOE is inactive before ticking; tick before
        /// hit, so the tick flag is resolved in the same frame.
        /// </summary>
        public AoeSystems(Contexts contexts)
        {
            Add(new AoeLifetimeHandler(contexts));
            Add(new AoeTickHandler(contexts));
            Add(new AoeHitResolver(contexts));
        }
    }
}
