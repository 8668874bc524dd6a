/*
 * Reacts to an added equipment-changed event by reapplying the owner's equipment bonuses and then
 * restoring health. Effect-based abilities are rebuilt from every equipped item and trinket. The
 * unequipped item's stat, damage-parameter and unlock abilities are removed and the equipped
 * item's are added, with each ability's equipped mark tracking this. After the player stats are
 * recomputed, health returns to the same fraction of the maximum as before, except that a dead
 * owner stays at 0 and the one-health clamp sets it to 1.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using DG.Tweening;
using System.Linq;
using ProjectStar;

public class UpdateStatsOnEquipEvent : ReactiveSystem<GameEntity>
{
    private GameStateContext gameStateContext;

    public UpdateStatsOnEquipEvent(Contexts contexts) : base(contexts.game)
    {
        gameStateContext = contexts.gameState;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            EquipmentChangedEventComponent comp = e.equipmentChangedEvent;
            var ownerEntity = comp.owner;
            var combatAgent = ownerEntity.combatAgent.value;

            
            var equipmentList = ownerEntity.equippedItems.value.GetEquipmentList();

            var trinketList = ownerEntity.equippedItems.value.GetTrinketList();

            var currHealthBefore = combatAgent.health.currValue;
            // Captured before any change, so a dead owner stays at 0 health after the recompute.
            bool wasDead = currHealthBefore <= 0;

            // Recompute equipment effects
            if (ownerEntity.hasEquipmentEffects)
            {
                (ownerEntity).equipmentEffects.value.abilities.Clear();
                // The list was just cleared and is refilled in full, so abilities from items still
                // worn are not added twice.
                foreach (var equipment in equipmentList)
                {
                    foreach (var ability in equipment.GetAbilities())
                    {
                        if (ability.ability.abilityType == EquipmentAbility.AbilityType.EFFECT_BASED)
                        {
                            (ownerEntity).equipmentEffects.value.abilities.Add(ability.ability);
                        }
                    }
                }

                foreach (var trinket in trinketList)
                {
                    foreach (var ability in trinket.GetAbilities())
                    {
                        if (ability.ability.abilityType == EquipmentAbility.AbilityType.EFFECT_BASED)
                        {
                            (ownerEntity).equipmentEffects.value.abilities.Add(ability.ability);
                        }
                    }
                }
            }

            // The old item is handled before the new one. The shield reflect flag is cleared
            // outright by Lock, so swapping between two items that both grant it still ends with
            // it set.
            if (comp.unequippedEquipment != null)
            {
                // Uses only the abilities currently marked as equipped, so only what was applied
                // is undone.
                var lastEquipmentAbilities = comp.unequippedEquipment.GetCurrentlyEquippedAbilities();
                foreach (var ability in lastEquipmentAbilities)
                {
                    if (ability.ability.abilityType == EquipmentAbility.AbilityType.ADVANCED_STAT_ADJUSTMENT)
                    {
                        var statInfo = ability.ability.statAdjustment;
                        ownerEntity.advancedStatModifiers.value.RemoveModifier(statInfo.statType, statInfo.value);

                        ability.equipped = false;
                    }

                    if (ability.ability.abilityType == EquipmentAbility.AbilityType.DAMAGE_PARAMETER_ADJUSTMENT)
                    {
                        combatAgent.modifiers.Remove(ability.ability.parameter);

                        ability.equipped = false;
                    }

                    if (ability.ability.abilityType == EquipmentAbility.AbilityType.UNLOCK_FLAG)
                    {
                        ability.ability.unlockFlags.Lock(ownerEntity);
                        ability.equipped = false;
                    }
                }
            }

            if (comp.equippedEquipment != null)
            {
                var nextEquipmentAbilities = comp.equippedEquipment.GetAbilities();
                foreach (var ability in nextEquipmentAbilities)
                {
                    if (ability.ability.abilityType == EquipmentAbility.AbilityType.ADVANCED_STAT_ADJUSTMENT)
                    {
                        var statInfo = ability.ability.statAdjustment;
                        ownerEntity.advancedStatModifiers.value.AddModifier(statInfo.statType, statInfo.value);
                        
                        ability.equipped = true;
                    }

                    if (ability.ability.abilityType == EquipmentAbility.AbilityType.DAMAGE_PARAMETER_ADJUSTMENT)
                    {
                        combatAgent.modifiers.Add(ability.ability.parameter);

                        ability.equipped = true;
                    }

                    if (ability.ability.abilityType == EquipmentAbility.AbilityType.UNLOCK_FLAG)
                    {
                        ability.ability.unlockFlags.Unlock(ownerEntity);
                        ability.equipped = true;
                    }
                }
            }

            // The ratio is taken before the stats are recomputed: 50 of 100 gives 0.5, and if the
            // maximum becomes 120 the owner ends with 60.
            float healthRatio = (float)combatAgent.health.currValue / (float)combatAgent.health.maxValue;
            var level = gameStateContext.level.value;

            CombatHelper.UpdatePlayerCombatAgentStats(ownerEntity);
            GameplayHelper.UpdatePlayerModelSize(ownerEntity);

            if (wasDead)
            {
                combatAgent.health.currValue = 0;
            }
            else if(combatAgent.advancedStats.GetModifier (  AdvancedStatType.ONE_HEALTH_CLAMP ) > 0)
            {
                combatAgent.health.currValue = 1;
            }
            else
            {
                // The floor of 1 keeps a living owner alive when truncation rounds down, so 0.004
                // of 100 becomes 0 and is raised to 1.
                combatAgent.health.currValue = Mathf.Max ( (int)(healthRatio * combatAgent.health.maxValue), 1); 
            }
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        // Events without an owner, and owners without a combat agent, are skipped, since Execute
        // reads combatAgent unconditionally.
        return entity.hasEquipmentChangedEvent && entity.equipmentChangedEvent.owner != null && entity.equipmentChangedEvent.owner.hasCombatAgent;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        // Fires only when the event component is added to an entity.
        return context.CreateCollector(GameMatcher.EquipmentChangedEvent.Added());
    }
}
