/*
 * When an entity loses its ReviveBeaconReference component and still has an id, stops the
 * ship-repair sound and each monster detector's capture-loop sound for that id. It also stops the
 * monster-detection vibration on all controllers.
 */
using System.Collections.Generic;
using Entitas;
using ProjectStar.Haptics;
using TMPro;
using UnityEngine;

public class UpdateReviveFeedbackHandler : ReactiveSystem<GameEntity> {
	private AudioContext audioContext;
	private AudioConfig audioConfig;
	private InputContext inputContext;

	public UpdateReviveFeedbackHandler(Contexts contexts) : base (contexts.game) {
		audioContext = contexts.audio;
		inputContext = contexts.input;
		audioConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig;
	}

	protected override void Execute(List<GameEntity> entities) {
		foreach (var e in entities) {
			audioContext.StopSound(e.id.value, audioConfig.shipRepair, 0);
			var detectorGroup = Contexts.sharedInstance.game.GetGroup(GameMatcher.MonsterDetector);
			
			foreach (var monster in detectorGroup) {
				var monsterDetectorData = monster.monsterDetector.value.loopCaptureSfx;
				if (monsterDetectorData != null) {
					audioContext.StopSound(e.id.value, monsterDetectorData, 0);
				}
			}
			
			var id = e.id.value;
			// The hash of a string combining the entity id and the preset name identifies which
			// looping vibration to stop.
			var loopStopVibrationGUID = $"Ent{id}_{VibrationPresetReferences.MonsterDetection}".GetHashCode();
			inputContext.StopVibrationToAll(VibrationPresetReferences.MonsterDetection, Motor.BothMotor, loopStopVibrationGUID);
		}
	}

	protected override bool Filter(GameEntity entity) {
		return entity.hasId;
	}

	protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
		// The trigger is the removal of ReviveBeaconReference; Filter then drops entities that
		// have no id.
		return context.CreateCollector(GameMatcher.ReviveBeaconReference.Removed());
	}
}
