/*
 * Reacts to SelectedAttack being added or replaced on entities that also hold SelectedMainAttack,
 * and only writes a debug log saying whether the entity still has a selected attack.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using ProjectStar;

public class StartMonsterNextAttack : ReactiveSystem<AIEntity> {
    GameContext gameContext;
    public StartMonsterNextAttack(Contexts contexts) : base(contexts.aI) {
        gameContext = contexts.game;
    }
    
    protected override void Execute(List<AIEntity> entities) {
        foreach (AIEntity entity in entities) {
            // The two checks are complementary, so each entity logs exactly one line.
            if (entity.hasSelectedAttack) {
                Debug.Log("Have attack");
            }
            if (!entity.hasSelectedAttack) {
                Debug.Log("Dont have");
            }
        }
    }
    
    protected override bool Filter(AIEntity entity) {
        return entity.hasSelectedMainAttack;
    }
    
    protected override ICollector<AIEntity> GetTrigger(IContext<AIEntity> context) {
        return context.CreateCollector(AIMatcher.SelectedAttack);
    }
}
