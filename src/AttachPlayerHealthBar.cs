/*
 * Hooks each player character's health gauge to its slot in the player HUD once the entity becomes
 * player controlled. A listener forwards every later health change to the HUD bar, and the bar's
 * fill is then set from the current health.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;
using UnityEngine;

[Game]
public class AttachPlayerHealthBar : ReactiveSystem<GameEntity>
{
	private GUIContext gUIContext;
	public AttachPlayerHealthBar(Contexts contexts) : base(contexts.game)
	{
		gUIContext = contexts.gUI;
	}

	protected override void Execute(List<GameEntity> entities)
	{
		foreach (GameEntity entity in entities)
		{
			var playerUICanvas = gUIContext.playerHUDEntity.canvas.value.GetComponent<PlayerUICanvasBehaviour>();
			// Player ships pass Filter but get nothing here, because only player characters have a
			// HUD health slot.
			if (entity.isPlayerCharacter)
			{
                var playerHealthBar = playerUICanvas.GetPlayerHealthHUD(entity.playerId.value);
                // While the ONE_HEALTH_CLAMP modifier is above zero, any new value over 1 is
                // written back to the gauge as 1 before the bar sees it, e.g. healing to 40 both
                // stores and shows 1.
                entity.combatAgent.value.health.onValueChangedEvent.AddListener((int prevVal, int newVal) => {
                    // Handles health bar locally for player to overwrite default health bar behaviours.
                    if (entity.combatAgent.value.advancedStats.GetModifier(AdvancedStatType.ONE_HEALTH_CLAMP) > 0)
					{
						if (newVal > 1)
						{
                            entity.combatAgent.value.health.currValue = 1;
                            newVal = 1;
                        }
                    }

                    playerHealthBar.OnHealth(entity, newVal);
                });
                // InverseLerp gives a clamped 0..1 fraction; with max 200 and current 50 the fill
                // is 0.25.
                float healthPercentage = Mathf.InverseLerp(0, entity.combatAgent.value.health.maxValue, entity.combatAgent.value.health.currValue);
                playerHealthBar.SetFillImmediate(healthPercentage);
            }
		}
	}

	protected override bool Filter(GameEntity entity)
	{
		return (entity.isPlayerCharacter || entity.isPlayerShip) && entity.hasCombatAgent;
	}

	protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
	{
		return context.CreateCollector(GameMatcher.PlayerControlled);
	}
}
