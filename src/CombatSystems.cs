using Entitas;
using Core;

//Set up explicit ordering
public sealed class CombatSystems : Feature
{    
    /// <summary>
    /// The systems responsible for combat
    /// </summary>
    /// <param name="contexts"></param>
    public CombatSystems(Contexts contexts)
    {
        // Order matters here: buffs and block freeze are updated before new hits are resolved in
        // this frame.
        Add(new TimedBuffHandler(contexts));
        Add(new TimedBuffCulledHandler(contexts));
        Add(new BlockFreezeDurationHandler(contexts));

        // AOE damage tick rate system
        Add(new DealCollatedAoeDamage(contexts));

        // Register and fire hit events
        Add(new CollisionSystems(contexts));
        // Attack events become combat events before CombatProcessor reads them. CombatProcessor's
        // logs then feed PostCombatLogSystems in the same frame.
        Add(new AttackEventProcessor(contexts));
        Add(new CombatProcessor(contexts));
        Add(new DestructibleHitProcessor(contexts));
        Add(new PostCombatLogSystems(contexts));
        Add(new ApplyKnockback(contexts));

        // Update Aggro
        Add(new UpdateAIAggroSystem(contexts));
        

        // Does this unit need to be removed.
        Add(new MonsterKilled(contexts));
        // Kill handling comes last so it sees the death flags set by everything above.
        Add(new RevivableEntityKilled(contexts));
    }

}
