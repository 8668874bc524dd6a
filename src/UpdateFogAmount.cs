/*
 * Each frame, sets the world fog multiplier to the horizontal distance between players 0 and 1. It
 * does this only when player 1 has a transform, the controller count is at least two and the world
 * has a scene controller. The current zone's FogAmount value serves as a lower bound.
 */
using Entitas;
using UnityEngine;

public class UpdateFogAmount : IExecuteSystem {
	private GameEntity P1;
	private GameEntity P2;
	private float baseFloatAmount;


	public static float wallDepth;

	public UpdateFogAmount(Contexts contexts){
		wallDepth = AddressableSingletonScriptableObject<GameConfig>.Instance.player.maxInvisibleWallSize.y * 0.5f;
		baseFloatAmount = 0;
	}

	public void Execute() {
		P1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
		P2 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);
		if ( P2 == null || P2.hasTransform == false) {
			return;
		}

		if (Gardaro.SingletonMonoBehaviour<ControllerManager>.Instance.playerNum < 2) {
			return;
		}
	
		if (Contexts.sharedInstance.world.hasSceneController == false) {
			return;
		}

		WorldContext worldContext = Contexts.sharedInstance.world;
		
		// With no zone visual, the bound keeps its previous value, which is 0 before any zone is
		// seen; a zone without a FogAmount entry uses 4.
		if (worldContext.hasCurrentSceneZoneVisual && !worldContext.currentSceneZoneVisual.data.floatTable.TryGetValue("FogAmount", out baseFloatAmount)) {
			baseFloatAmount = 4;
		}
		float xCoord = Mathf.Abs(P2.transform.value.position.x - P1.transform.value.position.x);  
		float yCoord = Mathf.Abs(P2.transform.value.position.z- P1.transform.value.position.z) ;
		// Height is ignored: players 3 apart on x and 4 apart on z give 5, which stays 5 against a
		// bound of 4, while a distance of 2 is raised to 4.
		float distance = Mathf.Sqrt(xCoord*xCoord + yCoord*yCoord);
		if (distance < baseFloatAmount) {
			distance = baseFloatAmount;
		}
		Contexts.sharedInstance.world.fogMultiplier.value = distance;
	}

}
