/*
 * Reverses TavernTalesSetupModifiers by removing the same three modifier values from every player
 * character and refreshing their combat stats. It then removes the selected tavern tale data.
 * Cleanup is static and does nothing when no tale is selected.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Custom - Tavern Tales")]
public class TavernTalesTeardownModifiers : TavernTalesFSMActionBase {
	public override void OnEnter() {
		Cleanup();
		Finish();
	}

	public static void Cleanup() {
		var context = Contexts.sharedInstance.game;
		// Because the data is removed at the end, a second Cleanup call returns here instead of
		// removing the modifiers twice.
		if (!context.hasSelectedTavernTalesData) {
			return;
		}
		
		var players = context.GetGroup(GameMatcher.PlayerCharacter);
		var modifiers = context.selectedTavernTalesData.value.collatedModifiers;

		int maxHpModifier = modifiers.GetModifier(TavernTalesModifierType.PLAYER_MAXHEALTH_PERCENTAGE_ADJUSTMENT);
		int moveSpeedModifier = modifiers.GetModifier(TavernTalesModifierType.PLAYER_MOVESPEED_PERCENTAGE);
		int rollCooldownModifier = modifiers.GetModifier(TavernTalesModifierType.PLAYER_ROLL_COOLDOWN_MILLISECONDS);

		foreach(var e in players) {
			e.advancedStatModifiers.value.RemoveModifier(AdvancedStatType.MAXHEALTH_PERCENTAGE_ADJUSTMENT, maxHpModifier);
			e.advancedStatModifiers.value.RemoveModifier(AdvancedStatType.MOVESPEED_PERCENTAGE_ADJUSTMENT, moveSpeedModifier);
			e.advancedStatModifiers.value.RemoveModifier(AdvancedStatType.ADDITIONAL_ROLL_COOLDOWN_MILLISECONDS, rollCooldownModifier);
			CombatHelper.UpdatePlayerCombatAgentStats(e);
		}
		
		// The data is removed only after the modifiers, because their values are read from it.
		context.RemoveSelectedTavernTalesData();
	}
} 
