/*
 * For each rest-triggered event whose trigger source is a player-controlled combat agent that is
 * not in combat mode, this system picks that player's spawn point from the rest portal's save
 * stone. It then runs the invisible-wall helper's top, left, right and bottom checks around that
 * point with a 1.5 margin. The InvisibleWall component is looked up from the game context's
 * invisibleWall entity on first use and kept in a field for later events.
 */
using Entitas;
using UnityEngine;

public class RestTriggeredInvisibleWallMovement : IExecuteSystem {
	
	private IGroup<GameEntity> entities;
	private IGroup<GameEntity> playerEntities;
	private IGroup<GameEntity> enemyEntities;
	
	private GameContext            context;
	private InvisibleWall          wallScript;
	
	public RestTriggeredInvisibleWallMovement(Contexts contexts) {
		this.context   = contexts.game;
		this.entities  = context.GetGroup(GameMatcher
		                                                 .AllOf(GameMatcher.RestTriggeredEvent));
		playerEntities = context.GetGroup(GameMatcher.AllOf(GameMatcher.PlayerCharacter));
		enemyEntities  = context.GetGroup(GameMatcher.AllOf(GameMatcher.Enemy));
	}
	
	public void Execute() {
		foreach (var e in entities) {
			var restPortal   = e.restTriggeredEvent.RestPortal;
			var player       = e.restTriggeredEvent.TriggerSource;
			var spawnPoints  = restPortal.saveStone.value.playerPositions;

			if(player.hasCombatAgent && 
			   player.isPlayerControlled && 
			   !player.isInCombatMode) {
				// With fewer than two players, index 2 is always used, whatever the player's id.
				// Otherwise the player's own id indexes spawnPoints, so playerNum 2 and playerId 1
				// give spawnPoints[1].
				int     rightPlayer  = ControllerManager.Instance.playerNum < 2 ? 2 : player.playerId.value;
				Vector3 spawnPoint = spawnPoints[rightPlayer];
				if(wallScript == null) {
					wallScript = Contexts.sharedInstance.game.invisibleWall.value.GetComponent<InvisibleWall>();
				}
				
				InvisibleWallHelper.CheckTop(wallScript, spawnPoint, 1.5f, true);
				InvisibleWallHelper.CheckLeft(wallScript, spawnPoint, 1.5f, true);
				InvisibleWallHelper.CheckRight(wallScript, spawnPoint, 1.5f, true);
				InvisibleWallHelper.CheckBottom(wallScript, spawnPoint, 1.5f, true);
			}
		}
	}
}
