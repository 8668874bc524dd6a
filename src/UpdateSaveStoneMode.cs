/*
 * Reacts when combat mode or save-stone range is added to or removed from a player character or
 * save-stone entity. It counts the players in combat, then activates or deactivates every save
 * stone whose object is active in the hierarchy. The collected entities only trigger the pass;
 * their contents are not read.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class UpdateSaveStoneMode : ReactiveSystem<GameEntity> {
	private IGroup<GameEntity> players;
	private IGroup<GameEntity> saveStones;
    
	public UpdateSaveStoneMode(Contexts contexts) : base(contexts.game) {
		players = contexts.game.GetGroup(Matcher<GameEntity>.AllOf(
			GameMatcher.PlayerCharacter
		));

		saveStones = contexts.game.GetGroup(Matcher<GameEntity>.AllOf(
			GameMatcher.SaveStone
		));
	}

	protected override void Execute(List<GameEntity> entities) {
		int inCombatCounter = 0;
		foreach (var player in players) {
			if (player.isInCombatMode) {
				inCombatCounter++;
			}
		}
		UpdateSaveStoneStatus(inCombatCounter);
  }

	private void UpdateSaveStoneStatus(int inCombatCounter) {
		foreach (var e in saveStones) {
			if (e.saveStone.value != null &&
			    e.saveStone.value.transform != null &&
			    e.saveStone.value.transform.gameObject.activeInHierarchy) { // validation
				// if in no combat, activate if not activated
				if (inCombatCounter == 0 || e.intCounter.value == 0) {
					e.saveStone.value.Activate();
				} else {
					e.saveStone.value.Deactivate();
				}
			}
		}
	}

	protected override bool Filter(GameEntity entity) {
		return entity.isPlayerCharacter || entity.hasSaveStone;
	}

	protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
		// Both additions and removals trigger, so leaving combat or range also re-evaluates every
		// stone.
		return context.CreateCollector(GameMatcher.InCombatMode.AddedOrRemoved(), GameMatcher.SaveStoneInRange.AddedOrRemoved());
	}
}
