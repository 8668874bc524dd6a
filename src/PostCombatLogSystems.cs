/*
 * Groups the systems that react to combat logs into one feature, run in the order they are added.
 */
using Entitas;
using Core;

public sealed class PostCombatLogSystems : Feature
{
    
    /// <summary>
    /// Systems that react to combat logs
    /// </summary>
    /// <param name="contexts"></param>
    public PostCombatLogSystems(Contexts contexts)
    {
        Add(new CombatHitPostAttackHandler(contexts));
        Add(new CombatHitShieldHandler(contexts));
        Add(new CombatOnDeathCallbackHandler(contexts));
        Add(new CombatHitVFXHandler(contexts));
        Add(new CombatHitSFXHandler(contexts));
        Add(new CombatHitTintHandler(contexts));
        Add(new CombatHitAnimHandler(contexts));
        Add(new CombatHitRumbleHandler(contexts));
        Add(new SpawnCombatText(contexts));
        Add(new CreateDeathKnockback(contexts));
        Add(new CombatHitAggro(contexts));
        Add(new GenerateMana(contexts));
        Add(new GenerateShipSpecialAmmoReloadGain(contexts));
        // CombatLogDestroyer is added last, so every handler above runs over the log entities
        // before it does.
        Add(new CombatLogDestroyer(contexts));
    }
}
