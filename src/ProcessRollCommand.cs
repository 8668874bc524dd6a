/*
 * Turns a player's roll command into a ship boost while the player is in a ship. Each unprocessed
 * command adds frame time to its elapsed value every frame. Once the ship exists and has no active
 * boost, the boost is added along the ship's forward axis, the boost animator trigger and on-boost
 * passive equipment fire, and particles are parented to the engine point. Only then is the command
 * marked processed.
 */
using UnityEngine;
using Entitas;
using Gardaro;

public class ProcessRollCommand : IExecuteSystem
{
	GameContext game;
	PlayerConfig playerConfig;
	private IGroup<GameEntity> entities;

	public ProcessRollCommand(Contexts contexts)
	{
		this.game = contexts.game;
		playerConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.player;
        entities = game.GetGroup(GameMatcher.AllOf(GameMatcher.RollCommand));
	}

	public void Execute()
	{
		var deltaTime = Time.deltaTime;

		foreach (var player in entities)
		{
			if (player.rollCommand.processed)
				continue;

			player.rollCommand.elapsed += deltaTime;

			if (!player.isInShip || !player.hasShipReference)
				continue;

			var shipEntity = player.shipReference.entity;
			// While a boost is still active the command stays unprocessed, so it is retried each
			// frame until the boost ends.
			if (shipEntity.hasShipBoost)
				continue;

			shipEntity.AddShipBoost(
				shipEntity.transform.value.forward,
				playerConfig.shipBoostAmountMultiplier,
				playerConfig.shipBoostDuration,
				playerConfig.shipBoostDecayDuration,
				0f
			);
			shipEntity.animator.value.SetTrigger(AnimatorHash.Boost);
			CombatHelper.ActivateShipPassiveEquipmentEffects(
				shipEntity,
				ShipAbility.ShipActivationCondition.ON_SHIP_BOOST
			);

			var playerShipBehaviour = shipEntity.transform.value.GetComponent<PlayerShipBehaviour>();
			var boostParticleAnchor = playerShipBehaviour.shipEnginePoint;

			// Spawn particle
			var particle = ParticleFactory.SpawnParticles(
				playerConfig.shipConfig.onBoostParticles.name,
				boostParticleAnchor.transform.position
			);

			// Attach to boostParticleAnchor
			var euler = boostParticleAnchor.transform.eulerAngles;
			// Keeps only the anchor's yaw, so the particles follow its heading without its pitch
			// or roll.
			euler.x = euler.z = 0f;
			particle.transform.eulerAngles = euler;

			particle.transform.SetParent(boostParticleAnchor.transform);

			player.rollCommand.processed = true;
		}
	}
}
