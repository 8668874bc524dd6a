/*
 * Connects a player character's mana gauge to its HUD mana bar when the entity becomes player
 * controlled, and stores the bar on the entity as a component.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[Game]
public class AttachPlayerManaBar : ReactiveSystem<GameEntity>
{
	private GUIContext guiContext;

	public AttachPlayerManaBar(Contexts contexts) : base(contexts.game)
	{
		guiContext = contexts.gUI;
	}

	protected override void Execute(List<GameEntity> entities)
	{
        foreach (GameEntity entity in entities)
        {
            var playerUICanvas = guiContext.playerHUDEntity.canvas.value.GetComponent<PlayerUICanvasBehaviour>();
            if (entity.isPlayerCharacter)
            {
                var manaBar = playerUICanvas.GetPlayerManaBar(entity.playerId.value);
                // These listeners track later current and max changes; the two direct calls below
                // set the bar's starting state.
                entity.mana.value.onValueChangedEvent.AddListener(manaBar.OnManaChanged);
                entity.mana.value.onMaxValueChangedEvent.AddListener(manaBar.OnMaxManaChanged);
                // Max is pushed before current so the bar has its range before the first value is
                // drawn.
                manaBar.OnMaxManaChanged(entity.mana.value.maxValue);
                manaBar.UpdateMana(entity.mana.value.currValue);
                // Entitas Add throws if the component is already present, so the entity must not
                // yet hold a mana bar.
                entity.AddManaBar(manaBar);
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
