/*
 * Applies the selected tavern tale's collated modifiers for max health, move speed and roll
 * cooldown to every player character, then refreshes each player's combat stats.
 * TavernTalesTeardownModifiers.Cleanup removes the same values, so both must read the same
 * selected data.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Custom - Tavern Tales")]
public class TavernTalesSetupModifiers : TavernTalesFSMActionBase {
	public override void OnEnter() {
		var context = Contexts.sharedInstance.game;
		var players = context.GetGroup(GameMatcher.PlayerCharacter);
		var modifiers = context.selectedTavernTalesData.value.collatedModifiers;

		int maxHpModifier = modifiers.GetModifier(TavernTalesModifierType.PLAYER_MAXHEALTH_PERCENTAGE_ADJUSTMENT);
		int moveSpeedModifier = modifiers.GetModifier(TavernTalesModifierType.PLAYER_MOVESPEED_PERCENTAGE);
		int rollCooldownModifier = modifiers.GetModifier(TavernTalesModifierType.PLAYER_ROLL_COOLDOWN_MILLISECONDS);

		foreach(var e in players) {
			e.advancedStatModifiers.value.AddModifier(AdvancedStatType.MAXHEALTH_PERCENTAGE_ADJUSTMENT, maxHpModifier);
			e.advancedStatModifiers.value.AddModifier(AdvancedStatType.MOVESPEED_PERCENTAGE_ADJUSTMENT, moveSpeedModifier);
			e.advancedStatModifiers.value.AddModifier(AdvancedStatType.ADDITIONAL_ROLL_COOLDOWN_MILLISECONDS, rollCooldownModifier);
			// Combat stats are recomputed after all three modifiers are added, so they reflect the
			// new values.
			CombatHelper.UpdatePlayerCombatAgentStats(e);
		}

		Finish();
	}
} 
