/*
 * Casts the equipped ship spell bound to an in-ship player's spell command. Nothing runs until the
 * game context has equipped ship spells. A spell is found by the command's input action, and a
 * pooled attack event is prepared with the ship's stats and a copy of its modifiers. When the
 * special cooldown is below zero and the ship has enough gun ammo, the level-1 spell is cast, the
 * cooldown restarts and the cost is spent; too little ammo raises a not-enough-ammo event.
 */
using UnityEngine;
using Entitas;

public class ProcessShipSpellCommand : IExecuteSystem
{
	private IGroup<GameEntity> entities;

	public ProcessShipSpellCommand(Contexts contexts)
	{
		entities = contexts.game
			.GetGroup(GameMatcher.AllOf(
			GameMatcher.SpellCommand,
			GameMatcher.InShip
			));
	}

	public void Execute()
	{
		var gameContext = Contexts.sharedInstance.game;

		if (!gameContext.hasEquippedPlayerShipSpells)
			return;

		foreach (var e in entities)
		{
			if (e.spellCommand.processed)
				continue;

			var shipEntity = e.shipReference.entity;
			var equippedSpells = gameContext.equippedPlayerShipSpells.value;
			var spellInputActionID = e.spellCommand.spellInputActionID;

			var spell = equippedSpells.GetSpell(spellInputActionID);

			// This skip and the animation-flag skip below leave the command unprocessed, so the
			// cast is tried again next frame.
			if (spell == null)
				continue;

			if (shipEntity.hasAnimationFlags && shipEntity.animationFlags.value.HasFlag(AnimationFlags.CannotCastSpell))
				continue;

			var spellConfig = spell.spellConfig;
			var specialCooldown = AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipConfig.specialAmmoCooldown;
            var attackEventInfo = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<AttackEventInfo>();
            attackEventInfo.Init(shipEntity);
            attackEventInfo.attackInfo.sourceStats = shipEntity.combatAgent.value.stats;
			attackEventInfo.attackInfo.modifiers.Copy(shipEntity.combatAgent.value.modifiers);

			// While the cooldown is zero or above, the command is still marked processed without
			// casting, so the press is dropped rather than queued.
			if (shipEntity.cannonCooldown.special < 0f)
			{
				var spellLevelConfig = spellConfig.GetConfigAtLevel(1);
				if (shipEntity.gunAmmo.value.currValue >= spellLevelConfig.GetUsageCost())
				{
                    spellLevelConfig.CastSpell(shipEntity, attackEventInfo);
					shipEntity.cannonCooldown.special = specialCooldown;
					shipEntity.gunAmmo.value.currValue -= spellLevelConfig.GetUsageCost();
                    attackEventInfo.attackInfo.manaGainOnHit = 0;
                }
                else
                {
                    shipEntity.isNotEnoughGunAmmoEvent = true;
                }
            }

			e.spellCommand.processed = true;
		}
	}
}
