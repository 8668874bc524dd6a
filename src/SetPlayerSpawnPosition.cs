/*
 * SetPlayerSpawnPosition reacts when PlayerControlled is added to a player character with a combat
 * agent. Only the player with id 1 is moved: it is placed at a valid spot near player 0, at least
 * the configured minimum distance away. The ship-exit distance is used instead while player 0 is
 * in a ship. It then reactivates all child objects, chooses a water or land animator state from
 * where it landed, and applies the scene's cat reflection setting.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using ProjectStar;

public class SetPlayerSpawnPosition : ReactiveSystem<GameEntity> {
	private GameContext      refContext;

    private Collider[]       results;

	public SetPlayerSpawnPosition(Contexts contexts) : base(contexts.game) {
		this.refContext   = contexts.game;
        results = new Collider[4];
	}

	protected override void Execute(List<GameEntity> entities) {
		foreach (var e in entities) {
			if(e.playerId.value == 1) {
				GameEntity player1 = refContext.GetEntityWithPlayerId(0);
				Vector3 player1Pos = player1.transform.value.position;
				float minDist = AddressableSingletonScriptableObject<GameConfig>.Instance.player.minimumDistanceFromP1;
				if(player1.isInShip) {
					minDist = AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipExitMinDistance;
				}
				e.transform.value.position =
					RespawnPlayersOrientationHelper.GetValidSpawnLocation(player1Pos, player1.characterController.value.radius * player1.transform.value.lossyScale.x,  minDist);

				// Every direct child is switched on; deeper descendants follow their own active
				// state.
				for(int i = 0; i < e.transform.value.childCount; i++){
					e.transform.value.GetChild(i).gameObject.SetActive(true);
				}
				
				CheckSpawnState(e);

				var currentSceneController = Contexts.sharedInstance.world.sceneController.value;
				if(currentSceneController)
				{
					var show = currentSceneController.sceneData.sceneZoneVisualsData.showCatReflection;
					e.transform.value.gameObject.GetComponent<PlayerBehaviour>().ToggleCatWaterReflection(show);
				}

				e.transform.value.gameObject.transform.position = e.transform.value.position;
			}
		}
	}

	private void CheckSpawnState(GameEntity e) 
	{
		// Normalized time 1 in Play starts each chosen state at its end point rather than at its
		// start.
		if(!RespawnPlayersOrientationHelper.CheckPlayerRespawnTouchesLand(e, 
			   e.transform.value.position))
		{
			e.isinWater = true;
			e.animator.value.Play(AnimatorHash.Start, 0, 1);
			e.animator.value.SetBool(AnimatorHash.IsInWater, true);
		}
		else
		{
			e.isinWater = false;
			e.animator.value.SetBool(AnimatorHash.IsInWater, false);
			e.animator.value.Play(AnimatorHash.IdleState, 0, 1f);
		}
		
	}

	protected override bool Filter(GameEntity entity) {
		return entity.isPlayerCharacter && entity.hasCombatAgent;
	}

	/// <summary>
	/// The collector fires on PlayerControlled being added, and Filter then keeps only player
	/// characters that have a combat agent.
	/// </summary>
	protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
		return context.CreateCollector(GameMatcher.PlayerControlled);
	}
}
