/*
 * When SelectedMainAttack is added or replaced, starts that attack. Monster units enter the attack
 * state and get the first config as their SelectedAttack, which StartMonsterAttack, placed earlier
 * in AISystems, turns into a melee command on its next run. Other units fire the main attack's
 * shipCannonAttack at once with a pooled attack event.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using ProjectStar;

public class StartMonsterMainAttack : ReactiveSystem<AIEntity>
{
    GameContext gameContext;
    
    public StartMonsterMainAttack(Contexts contexts) : base(contexts.aI) {
        gameContext = contexts.game;
    }

    protected override void Execute(List<AIEntity> entities) {
        foreach (AIEntity entity in entities)
        {
            if (entity.gameEntity.value.isMonster) 
            {
                entity.isExecutingAttackState = true;
                // Takes configs[0] and then advances currentAttack; the replace is what
                // StartMonsterAttack's collector picks up.
                entity.ReplaceSelectedAttack(entity.selectedMainAttack.value.configs[0]);
                entity.selectedMainAttack.currentAttack++;
            } 
            else 
            {
                GameEntity source = entity.gameEntity.value;
                var sca = entity.selectedMainAttack.value.shipCannonAttack;
                
                AttackEventInfo attackEventInfo = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance
                    .GetPool<AttackEventInfo>().Get();
                attackEventInfo.Init(source);
                attackEventInfo.attackInfo.sourceStats = source.combatAgent.value.stats;

                // Recovery is reset to its full amount with zero elapsed time before the shot is
                // fired.
                source.recovery.stat = source.recovery.recoveryAmt;
                source.recovery.elapsed = 0;
                sca.FireWithTell(source, attackEventInfo);     
            }      
        }
    }

    protected override bool Filter(AIEntity entity) {
        return entity.hasSelectedMainAttack;
    }

    protected override ICollector<AIEntity> GetTrigger(IContext<AIEntity> context) {
        return context.CreateCollector(AIMatcher.SelectedMainAttack);
    }
}
