/*
 * Bundles the monster AI systems into one feature that runs them in the order added: state setup
 * and teardown, state and cooldown updates, behaviour trees, attack start, then cleanup.
 */
using Entitas;

public class AISystems : Feature
{
    public AISystems(Contexts contexts) 
    {
        Add(new InitializeMonsterAIState(contexts));
        Add(new DestroyKilledMonsterAIState(contexts));
        Add(new UpdateAIState(contexts));
        Add(new UpdateCooldown(contexts));
        Add(new BehaviourTreeSystems(contexts));
        Add(new StartMonsterAttack(contexts));
        Add(new StartMonsterMainAttack(contexts));
        Add(new AICleanupSystems(contexts));
    }
}
