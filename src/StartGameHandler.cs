// ReSharper disable once CheckNamespace

using System.Collections.Generic;
using System.Linq;
using Cinemachine;
using Entitas;
using Gardaro;
using ProjectStar;
using UnityEngine;

/// <summary>
/// Entitas system. Execute turns each StartGameCommand framework entity into a ChangeSceneCommand
/// after reloading the save and preparing players. The constructor also hooks two static handlers
/// to save-slot changes.
/// </summary>
public class StartGameHandler : IExecuteSystem, IInitializeSystem
{
	/// <summary>
	/// Framework entities carrying StartGameCommand; Execute consumes each one and marks it
	/// destroyed.
	/// </summary>
	readonly IGroup<FrameworkEntity> entities;

	public StartGameHandler(Contexts contexts)
	{
		entities = contexts.framework.GetGroup(FrameworkMatcher.StartGameCommand);

		// Each change of save slot repopulates runtime state from the new save and then resets the
		// block flags through these two listeners.
		SaveGameManager.Instance.onCurrSaveSlotChangedEvent.AddListener(newSaveFile => PopulateSaveDataOnCurrSaveChange(newSaveFile));
		SaveGameManager.Instance.onCurrSaveSlotChangedEvent.AddListener(newSaveFile => ResetGameParameters(newSaveFile));
	}

	public void Initialize()
	{
		// Players are moved to the default start portal only when an overworld scene is already
		// loaded and the development start flag is set.
		if (SceneManagementHelper.GetLoadedOverworldSceneFromDatabase()
				.IsValid()
		    && AddressableSingletonScriptableObject<GameConfig>.Instance.development.startAtDefaultGameStartPortal)
		{
			RespawnPlayersOrientationHelper.RespawnPlayers(AddressableSingletonScriptableObject<GameConfig>.Instance.scenePortalConfig.defaultGameStartPortal);
		}
	}

	public void Execute()
	{
		foreach (var framework in entities)
		{
			// Initialise the data
			var changeSceneInfo = new ChangeSceneInfo();

			// Force reset input state.
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, InputState.World);

			// Next scene.
			SceneData targetSceneData;
			// Receives overrideSpawnPos and outputs the saved scene through targetSceneData. An
			// empty overrideSpawnPos afterwards is treated the same as a missing scene.
			SaveGameManager.Instance.ReloadPreviousSaveFromFile(changeSceneInfo.overrideSpawnPos, out targetSceneData);

			// Applies difficulty from the current slot, and for a new save also gender.
			PopulateSaveDataOnGameStart();
			// Either new-save flag selects the new-game intro and outro transitions below.
			bool isNewSave = SaveGameManager.Instance.currSaveSlot.isNewSave || SaveGameManager.Instance.currSaveSlot.isNewSaveNewGamePlus;

			// new game or map is unavailable, expect this to only happen on development/testing.
			if (targetSceneData == null || changeSceneInfo.overrideSpawnPos.Count == 0 || SaveGameManager.Instance.currSaveSlot.isNewSaveNewGamePlus)
			{
				// Falls back to the loaded overworld scene, then to the configured overworld scene
				// data, and spawns at defaultGameStartPortal. A new game-plus save always takes
				// this path, even when a saved scene exists.
				targetSceneData = SceneManagementHelper.GetLoadedOverworldSceneDataFromDatabase();
				if (targetSceneData == null)
				{
					// Default scene in Editor test, even before we bring up the main menu.
					targetSceneData = AddressableSingletonScriptableObject<GameConfig>.Instance.scenePortalConfig.overworldSceneData;
				}

				// Do a fresh spawn.
				changeSceneInfo.targetPortal = AddressableSingletonScriptableObject<GameConfig>.Instance.scenePortalConfig.defaultGameStartPortal;
			}

			// The scene change is always recorded as leaving the title scene.
			changeSceneInfo.currSceneData = AddressableSingletonScriptableObject<GameConfig>.Instance.scenePortalConfig.titleSceneSceneData;
			changeSceneInfo.targetSceneData = targetSceneData;

			// Overwrite transition
			var globalVisualConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig;
			// For example, isNewSave true picks mainMenuToStartGameNewGameIntroTransition,
			// otherwise mainMenuToStartGameIntroTransition; the outro follows the same choice.
			changeSceneInfo.transitIntro = isNewSave ? globalVisualConfig.mainMenuToStartGameNewGameIntroTransition : globalVisualConfig.mainMenuToStartGameIntroTransition;
			changeSceneInfo.transitOutro = isNewSave ? globalVisualConfig.mainMenuToStartGameNewGameOutroTransition : globalVisualConfig.mainMenuToStartGameOutroTransition;

			// Setup health bar.
			for (int i = 0; i < ControllerManager.Instance.playerNum; ++i)
			{
				// Player IDs 0 to playerNum-1 are tried; missing entities are skipped rather than
				// failing.
				var currPlayer = Contexts.sharedInstance.game.GetEntityWithPlayerId(i);
				if (currPlayer == null)
					continue;

				var overridePlayerStats = AddressableSingletonScriptableObject<GameConfig>.Instance.player;
				var level = Contexts.sharedInstance.gameState.level.value;
				// Health, strength, defence and magic come from the config's per-level values at
				// the current gameState level; the second argument is a fixed 100.
				currPlayer.combatAgent.value.Init(overridePlayerStats.health.GetStatValue(level), 100,
					overridePlayerStats.strength.GetStatValue(level), overridePlayerStats.def.GetStatValue(level),
					overridePlayerStats.magic.GetStatValue(level));
				
				// Mana is refilled to its maximum once Init has run.
				currPlayer.mana.value.currValue = currPlayer.mana.value.maxValue;

				EquipmentHelper.EquipPlayerStartEquipment(currPlayer, true);

				var playerHUD = Contexts.sharedInstance.gUI.playerHUDEntity.canvas.value.GetComponent<PlayerUICanvasBehaviour>();
				// The HUD health widget is resolved once per player ID and captured by the
				// listener below.
				var playerHealthBar = playerHUD.GetPlayerHealthHUD(currPlayer.playerId.value);

				// A new listener is added on every game start. While ONE_HEALTH_CLAMP has a
				// positive modifier, health above 1 is forced to 1 before the HUD update; for
				// example, a heal to 40 stores and shows 1.
				currPlayer.combatAgent.value.health.onValueChangedEvent.AddListener((prevVal, newVal) =>
				{
					if (currPlayer.combatAgent.value.advancedStats.GetModifier(AdvancedStatType.ONE_HEALTH_CLAMP) > 0
						&& newVal > 1)
					{
						currPlayer.combatAgent.value.health.currValue = 1;
						newVal = 1;
					}
					
					playerHealthBar.OnHealth(currPlayer, newVal);
				});
			}

			if (ControllerManager.Instance.playerNum < 2)
			{
				// With fewer than two players, any player-1 entity is moved onto player 0, removed
				// from the camera target group and disabled.
				var secondPlayer = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);
				if (secondPlayer != null)
				{
					secondPlayer.transform.value.position = Contexts.sharedInstance.game.GetEntityWithPlayerId(0).transform.value.position;
					// This branch finds the target group under the main camera's parent, whereas
					// the two-player branch uses cameraRoot.targetGroup.
					var cameraTargetGroup = Contexts.sharedInstance.view.mainCameraEntity.camera.value.transform.parent.GetComponentInChildren<CinemachineTargetGroup>();
					if (cameraTargetGroup)
					{
						cameraTargetGroup.RemoveMember(secondPlayer.transform.value);
					}

					secondPlayer.transform.value.gameObject.GetComponent<PlayerBehaviour>().DisablePlayer();
				}
			}

			// Spawn player when game start.
			if (ControllerManager.Instance.playerNum == 2)
			{
				var cameraTargetGroup = Contexts.sharedInstance.view.cameraRoot.value.targetGroup;
				GameObject secondplayer = Contexts.sharedInstance.game.secondPlayer.value;
				// The second player is always placed on player 0's position, even when it is
				// already active.
				secondplayer.transform.position = Contexts.sharedInstance.game.GetEntityWithPlayerId(0).transform.value.position;
				// Only an inactive second player is activated and added to the camera group with
				// weight 1 and radius 0. An already active one is therefore not added again.
				if (!secondplayer.activeInHierarchy)
				{
					secondplayer.SetActive(true);

					if (cameraTargetGroup)
					{
						cameraTargetGroup.AddMember(secondplayer.transform, 1.0f, 0);
					}
				}
			}

			// Replacing ChangeSceneCommand hands the assembled scene info to the scene-change
			// flow.
			Contexts.sharedInstance.framework.ReplaceChangeSceneCommand(changeSceneInfo);

			// Flags the command entity as destroyed so the start request is handled once.
			framework.isDestroyed = true;
		}
	}

	/// <summary>
	/// Rebuilds runtime state from a save: currency, level and experience, unlocked equipment,
	/// quests, map data and spawn-animation triggers.
	/// </summary>
	public static void PopulateSaveDataOnCurrSaveChange(SaveGameData saveGameData)
	{
		var playerEntities = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerCharacter);

		// Clear out if the game with multiple save files launched.
		Contexts.sharedInstance.game.unlockedEquipmentList.value.Clear();

		AddressableSingletonScriptableObject<QuestPrerequisiteListenerTable>.Instance.ClearAllListeners();

		// Gold is loaded from the save, then the save field is assigned the runtime gold value
		// itself; crystal follows the same pattern.
		Contexts.sharedInstance.gameState.gold.value.currValue = (int)saveGameData.savedGold;
		saveGameData.savedGold = Contexts.sharedInstance.gameState.gold.value;

		Contexts.sharedInstance.gameState.crystal.value.currValue = (int)saveGameData.savedCrystal;
		saveGameData.savedCrystal = Contexts.sharedInstance.gameState.crystal.value;

		Contexts.sharedInstance.gameState.level.value = saveGameData.savedLevel;
		// Experience is set silently against the saved level's ExpTable entry, before equipment
		// and level-up recalculation.
		Contexts.sharedInstance.gameState.experience.value.SilentSetValues((int) saveGameData.savedExp, AddressableSingletonScriptableObject<ExpTable>.Instance.GetEntry(saveGameData.savedLevel));
		// ToArray snapshots the saved equipment before the loop. Keys missing from
		// EquipmentDatabase are skipped.
		foreach (var item in saveGameData.savedEquipmentData.equipmentSaveData.ToArray())
		{
			var entry = AddressableSingletonScriptableObject<EquipmentDatabase>.Instance.GetEntry(item.Key);
			if (entry != null)
			{
				AddEquipmentSystem.AddEquipmentToMasterListHelper(entry, item.Value);
			}
		}

		// The default master list and start equipment are applied after the saved unlocks are
		// added.
		AddEquipmentSystem.PopulateDefaultMasterList();
		EquipmentHelper.EquipPlayersStartEquipment(true);
		// LevelUp is replayed to the saved level. The save's experience field is then assigned the
		// runtime experience value, and max mana is recomputed.
		GameStateHelper.LevelUp(Contexts.sharedInstance.gameState, playerEntities, saveGameData.savedLevel, true, -1, true);
		saveGameData.savedExp = Contexts.sharedInstance.gameState.experience.value;
		GameStateHelper.UpdatePlayersMaxMana(playerEntities);

		// Map
		MapHelper.CopyMapExploredDataFromSavedFile();
		AddressableSingletonScriptableObject<PointOfInterestHandler>.Instance.ClearAllPointsOfInterest();

		// This bug can occur when app gets suspended in the middle loading?
		Contexts.sharedInstance.game.isGlobalInteractBlocked = false;

		// Quest
		var questItemContainer = Contexts.sharedInstance.game.awardedQuestItems.value;
		// Both quest tables are cleared, then refilled from saved IDs; IDs not found in
		// QuestItemDatabase are skipped.
		questItemContainer.ClearAllTable();
		foreach (var questItemId in saveGameData.savedGameQuestItemData.awardedQuestItemData)
		{
			var questItem = AddressableSingletonScriptableObject<QuestItemDatabase>.Instance.GetEntry(questItemId);
			if (questItem != null)
			{
				questItemContainer.AddToAwardedTable(questItem);
			}
		}

		foreach (var questItemId in saveGameData.savedGameQuestItemData.usedQuestItemData)
		{
			var questItem = AddressableSingletonScriptableObject<QuestItemDatabase>.Instance.GetEntry(questItemId);
			if (questItem != null)
			{
				questItemContainer.AddToUsedTable(questItem);
			}
		}

		// The table reference is taken before Clear, so the same cleared table is refilled. A null
		// savedMapExploredData leaves it empty.
		var mapIconWorldExploredTable = Contexts.sharedInstance.world.mapIconWorldExploredTable.value;
		Contexts.sharedInstance.world.mapIconWorldExploredTable.value.Clear();
		if (saveGameData.savedMapExploredData != null)
		{
			foreach (var exploredMapInfo in saveGameData.savedMapExploredData)
			{
				mapIconWorldExploredTable.Add(exploredMapInfo);
			}
		}

		// Disable world map marker since it will point to spawn position on the first entry (it won't spawn at that position exactly.)
		var inactiveWorldMapMarker = Contexts.sharedInstance.game.GetEntityWithMapMarkerWorldIndex(0);
		// The marker with world index 0 is hidden only if it exists.
		if (inactiveWorldMapMarker != null)
		{
			inactiveWorldMapMarker.isInactive = true;
		}

		// Trigger new game Animation.
		if (saveGameData.isNewSave || saveGameData.isNewSaveNewGamePlus)
		{
			// New saves reset the JustSpawned trigger and clear isJustSpawned.
			foreach (var player in playerEntities)
			{
				player.animator.value.ResetTrigger(AnimatorHash.JustSpawned);
				player.isJustSpawned = false;
			}
		}
		else
		{
			foreach (var player in playerEntities)
			{
				// Continued saves set the trigger and flag so the spawn animation plays.
				player.animator.value.SetTrigger(AnimatorHash.JustSpawned);
				player.isJustSpawned = true;
			}
		}

		// Force closed all inventory showing
		foreach (var inventoryItemPreview in Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.InventoryItemPreviewState))
		{
			// Any open inventory item preview entity is destroyed.
			inventoryItemPreview.isDestroyed = true;
		}
		
		AchievementManager.UpdateSaveFileAchievementTracking(SaveGameManager.Instance.currSaveSlot);
	}

	/// <summary>
	/// Clears the float, ship-enter, spell-cast, weapon-swap and quest auto-save blocks, and
	/// installs an empty quest fast-forward table; newSaveData is not read.
	/// </summary>
	public static void ResetGameParameters(SaveGameData newSaveData)
	{
		Contexts.sharedInstance.game.isFloatBlocked = false;
		Contexts.sharedInstance.game.isShipEnterBlocked = false;
		Contexts.sharedInstance.game.isSpellCastBlocked = false;
		Contexts.sharedInstance.game.isSwapWeaponBlocked = false;

		Contexts.sharedInstance.game.isQuestAutoSaveBlocked = false;
		Contexts.sharedInstance.gameState.ReplaceQuestFastForwardData(new Dictionary<QuestData, Dictionary<UnitSpawner, int>>());
	}

	public static void PopulateSaveDataOnGameStart()
	{
		var saveFile = SaveGameManager.Instance.currSaveSlot;
		// Without a current save slot, nothing is applied.
		if (saveFile == null)
		{
			return;
		}

		MapHelper.CopyMapExploredDataFromSavedFile();

		var gameContext = Contexts.sharedInstance.game;
		// To ensure that player aren't able to change difficulty after game started.
		if (saveFile.isNewSave)
		{
			// A new save stores the context's current difficulty. If IsMewGame is true, NORMAL is
			// stored instead and pushed back into the context.
			saveFile.savedDifficulty = (gameContext.gameDifficulty.value);
			if (saveFile.IsMewGame)
			{
				saveFile.savedDifficulty = SaveGameDifficulty.NORMAL;
				gameContext.ModifyGameDifficulty(saveFile.savedDifficulty);
			}

			var player = gameContext.GetEntityWithPlayerId(0);
			// Player 0 must exist here, since it is read without a null check; both its gender and
			// the save's gender take the override value.
			saveFile.savedGender = player.characterGender.value = gameContext.overrideCharacterGender.value;
		}
		else
		{
			// Loaded saves push their stored difficulty into the context.
			gameContext.ModifyGameDifficulty(saveFile.savedDifficulty);
		}
	}
}
