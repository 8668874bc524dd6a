/*
 * Adds each eligible entity's flat mana regeneration to its current mana once every 0.1 seconds of
 * World-state time. Eligible entities have Mana, CombatAgent and AdvancedStatModifiers and lack
 * CulledVisuals.
 */
using Entitas;
using UnityEngine;

public class ManaRegenerationHandler : IExecuteSystem {

    InputContext inputContext;

    IGroup<GameEntity> advancedStatEntities;

    float currInterval;
    float manaRegenInterval = 0.1f;


    public ManaRegenerationHandler(Contexts contexts) {
        inputContext = contexts.input;

        advancedStatEntities = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Mana, GameMatcher.CombatAgent, GameMatcher.AdvancedStatModifiers).NoneOf(GameMatcher.CulledVisuals));
        
        currInterval = 0f;
    }

    public void Execute() {
        if (inputContext.GetCurrentInputState() != InputState.World) return;

        float deltaTime = Time.deltaTime;
        currInterval -= deltaTime;

        // currInterval counts down and is topped up by the interval rather than reset, so leftover
        // time carries over. Only one tick applies per frame: a 0.25 s frame ticks once, and the
        // remaining debt makes the following frames tick too.
        if (currInterval > 0f) return;

        currInterval += manaRegenInterval;

        foreach (var entity in advancedStatEntities) {
            // A zero modifier is skipped. Any other value, including a negative one, is added as
            // it is.
            int regen = entity.advancedStatModifiers.value.GetModifier(AdvancedStatType.MANA_REGEN_FLAT);
            if (regen != 0) {
                entity.mana.value.currValue += regen;
            }
        }
    }
}
