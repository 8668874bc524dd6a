/*
 * Counts each roll cooldown down by the frame time and removes the component once it drops below
 * zero. A snapshot buffer allows removal during the loop.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;


public class UpdateRollCooldown : IExecuteSystem {
	private IGroup<GameEntity> entities;

	private List<GameEntity> buffer;
	public UpdateRollCooldown(Contexts contexts) {
		entities = contexts.game.GetGroup(GameMatcher.RollCooldown);
		buffer = new List<GameEntity>(4);
  }

	public void Execute() {
		entities.GetEntities(buffer);
		
		foreach(var entity in buffer){
			entity.rollCooldown.value -= Time.deltaTime;
			if(entity.rollCooldown.value < 0){
				entity.RemoveRollCooldown();
			}
		}
	}
}
