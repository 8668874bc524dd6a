/*
 * Runs one scene change as a chain of callbacks. A ChangeSceneCommand starts an intro screen
 * effect. Then an additive buffer scene loads, and the flow either despawns the world or jumps
 * straight to loading the target. The stages hand off through SceneCommand Push/Pop entities for
 * the scene management service, the owner's loading and unloading relays, and the
 * DespawnSceneCompletedEvent checked in Execute. Every stage rereads the single unique
 * changeSceneCommand, so that entity must live until PostTransitionCompleted destroys it.
 * Meanwhile the owner's SceneChangeStatus moves through TransitIntroStart, TransitIntroEnd,
 * TransitOutroStart and TransitOutroEnd, with OverworldForceReloadCompleted in between when a
 * force reload rebuilds the overworld first.
 */
using System;
using System.Linq;
using Cinemachine;
using DG.Tweening;
using Entitas;
using Gardaro;
using Sigtrap.Relays;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.AddressableAssets;
using UnityEngine.Events;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;
using UnityEngine.Rendering.Universal;
using UnityEngine.SceneManagement;
using Gardaro.ProjectStar;
using ProjectStar;

public class SceneChangeSystem : IInitializeSystem, IExecuteSystem
{
	readonly IGroup<FrameworkEntity> entities;
	readonly IGroup<WorldEntity> worldEntities;
	readonly FrameworkContext frameworkContext;
	readonly GameContext gameContext;

	/// <summary>
	/// Handle to the additive buffer scene loaded in PreTransitionCompleted. AllLoadingCompleted
	/// checks IsValid before unloading and releasing it, because on some paths it may not hold a
	/// live load.
	/// </summary>
	AsyncOperationHandle<SceneInstance> loadingBufferSceneHandler;
	
	public SceneChangeSystem(Contexts contexts)
	{
		frameworkContext          = contexts.framework;
		gameContext               = contexts.game;
		entities                  = contexts.framework.GetGroup(FrameworkMatcher.AnyOf(FrameworkMatcher.ChangeSceneCommand));
		worldEntities             = contexts.world.GetGroup(WorldMatcher.AnyOf(WorldMatcher.DespawnSceneCompletedEvent));
	}

	public void Initialize()
	{
		// Flags the framework context's unique scene command owner so sceneCommandOwnerEntity
		// resolves for every later status update. A second entity carries the two relays that the
		// scene management service dispatches when its load or unload lists drain.
		frameworkContext.isSceneCommandOwner = true;
		Contexts.sharedInstance.framework.CreateEntity().AddSceneManagementServiceOwner(new Relay(),new Relay());
	}

	public void Execute()
	{
		foreach (FrameworkEntity e in entities)
		{
			if (e.hasChangeSceneCommand)
			{
				// The command entity survives across frames until PostTransitionCompleted destroys
				// it, so without this flag PreTransition would restart on every Execute.
				if (!e.changeSceneCommand.info.processStarted)
				{
					e.changeSceneCommand.info.MarkProcessStarted();
					Debug.Log("[ Scene Change Progress ] ------ Process Starting");
					PreTransition();
				}
			}
		}
		
		// Despawn completion arrives as a world event entity, which is destroyed once handled so
		// it triggers one step. It can follow either BeginResolveScenes or
		// OnOverworldResetReloaded, and OnDespawnSceneCompleted tells the two apart by the owner's
		// status.
		foreach (var e in worldEntities)
		{
			if (e.isDespawnSceneCompletedEvent)
			{
				OnDespawnSceneCompleted();
				e.isDestroyed = true;
			}
		}
	}

	void PreTransition()
	{
		Debug.Log("[ Scene Change Progress ] ------ PreTransition Started");
	
		GameplayHelper.SetTimeScale(1.0f);
		
		var sceneCommandOwner = frameworkContext.sceneCommandOwnerEntity;
		sceneCommandOwner.ReplaceSceneChangeStatus(SceneChangeStatus.TransitIntroStart);
		gameContext.isShipInteriorEnterEvent = false;

		// Reads the unique command on the framework context rather than the iterated entity, so
		// this flow assumes exactly one ChangeSceneCommand at a time.
		ChangeSceneInfo changeSceneCommand = Contexts.sharedInstance.framework.changeSceneCommand.info;
		
		// The intro effect falls back to the config default when the command carries none, using
		// Unity object truthiness for the check.
		ScreenEffectPlayer transition = AddressableSingletonScriptableObject<GameConfig>.Instance.scenePortalConfig.defaultPreLoadTransition;
		if (changeSceneCommand.transitIntro)
		{
			transition = changeSceneCommand.transitIntro;
		}
		
		// The rest of the transition waits for this effect entity to invoke
		// PreTransitionCompleted; player control is disabled right away, without waiting for the
		// effect.
		gameContext.CreateScreenEffectPlayerEntity(transition.name, PreTransitionCompleted);
		DisablePlayersControl();
		
		Contexts.sharedInstance.input.HideCursor();
		
		if (!Contexts.sharedInstance.game.isInCutscene)
		{
			Contexts.sharedInstance.gUI.playerPromptHUD.value.HidePlayerPrompt();
		}
	}

	/// <summary>
	/// Second stage. It autosaves, stores ship positions, starts the buffer scene load and clears
	/// gameplay state while the loading effect plays.
	/// </summary>
	void PreTransitionCompleted()
	{
		Debug.Log("[ Scene Change Progress ] ------ PreTransition Completed");
		ChangeSceneInfo changeSceneCommand = Contexts.sharedInstance.framework.changeSceneCommand.info;
			
		// An autosave happens only when the target scene differs from the current one. The last
		// used portal id is still recorded for same-scene portals.
		if (changeSceneCommand.autoSaveInstancePortal!=null)
		{
			Debug.Log("[ Scene Change Progress ] ------ AutoSave and setting last used Portal ID");
			if (changeSceneCommand.targetSceneData != changeSceneCommand.currSceneData)
			{
				var currentAutoSaveSlot = SaveGameManager.Instance.autoSaves;
				currentAutoSaveSlot.AutoSave(changeSceneCommand.autoSaveInstancePortal, false);
			}
            
			SaveGameManager.Instance.currSaveSlot.lastUsedPortalId = changeSceneCommand.currPortal.Guid;
		}

		if (Contexts.sharedInstance.gUI.hasSplashTitleBackground)
		{
			Contexts.sharedInstance.gUI.splashTitleBackground.value.enabled = false;
		}
		
		SaveGameManager.Instance.currSaveSlot?.SaveShipPositions();
		
		Debug.Log("[ Scene Change Progress ] ------ Loading Buffer Scene");
		// Loads additively with activation on load and priority 100. BeginResolveScenes continues
		// once the Addressables handle completes.
		loadingBufferSceneHandler = AddressableSingletonScriptableObject<GameConfig>.Instance.scenePortalConfig.loadingBufferScene.LoadSceneAsync(LoadSceneMode.Additive, true, 100);
		
		// Removing before adding keeps a single BeginResolveScenes subscription on this handle.
		loadingBufferSceneHandler.Completed -= BeginResolveScenes;
		loadingBufferSceneHandler.Completed += BeginResolveScenes;
		
		var sceneCommandOwner = frameworkContext.sceneCommandOwnerEntity;
		sceneCommandOwner.ReplaceSceneChangeStatus(SceneChangeStatus.TransitIntroEnd);
		
		Contexts.sharedInstance.world.ReplaceCurrentAdjustTrigger(null);
        Contexts.sharedInstance.gUI.HideAllUIPanels();
		
		Contexts.sharedInstance.world.isBlockSceneZoneDetection = false;
		// Every renderer feature listed in the zone visual table is switched off for the loading
		// period.
		foreach (var rendererFeature in AddressableSingletonScriptableObject<SceneZoneVisualDatabase>.Instance.rendererFeatureTable)
		{
			rendererFeature.SetActive(false);
		}
		
		InputStackCombatProxyDestroyer.RemoveAllEnemyOwnedProxies();
		InputStackCombatProxyDestroyer.RemoveAllPlayerOwnedProxies();
		
		AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.loadingScreenEffect.Play();
	}

	void BeginResolveScenes(AsyncOperationHandle<SceneInstance> obj)
	{
		// If the scene is not reinitialized, the current scene stays loaded: only tracked spells
		// and tell views are cleared before ResolveNextScene. Otherwise the world is told to
		// despawn, and the flow resumes in OnDespawnSceneCompleted once Execute sees the
		// completion event.
		ChangeSceneInfo changeSceneCommand = Contexts.sharedInstance.framework.changeSceneCommand.info;

		//NOTE: if FALSE - we are internal portal / fast travel!
		if (!changeSceneCommand.IsSceneReInitialized())
		{
			Debug.Log("[ Scene Change Progress ] ------ internal portal (no force reload) skipping ahead");
			SpawnerHandler.CleanupTrackedSpells();
			DetachMeleeAttackTell.RemoveAllTellViews();
			ResolveNextScene();
		}
		else
		{
			Debug.Log("[ Scene Change Progress ] ------ Despawning scene");
			Contexts.sharedInstance.audio.StopAudio(AudioType.Music, 0.5f);
			Contexts.sharedInstance.world.isDespawnSceneCommand = true;
			
			// Map icons are destroyed only when leaving the overworld.
			if (changeSceneCommand.currSceneData != null && changeSceneCommand.currSceneData.isOverworld)
			{
				MapIconHandler.DestroyAllMapIcons();
			}
		}
	}

	void OnDespawnSceneCompleted()
	{
		ChangeSceneInfo changeSceneCommand = Contexts.sharedInstance.framework.changeSceneCommand.info;

		var sceneCommandOwner = Contexts.sharedInstance.framework.sceneCommandOwnerEntity;
		// This status is set only by OnOverworldResetReloaded, so this branch handles the second
		// despawn after a forced overworld reload. If the final target is itself the overworld,
		// nothing happens here, because OnOverworldResetReloaded already called
		// AllLoadingCompleted in that case.
		if (sceneCommandOwner.sceneChangeStatus.status == SceneChangeStatus.OverworldForceReloadCompleted)
		{
			Debug.Log("[ Scene Change Progress ] ------ OverworldForceReloadCompleted Despawn Scene Completed");
			if (!changeSceneCommand.targetSceneData.isOverworld)
			{
				SceneManagementHelper.ToggleSceneRootGO(SceneManagementHelper.GetLoadedOverworldSceneFromDatabase(), false);
				// AddOnce is registered before the Push entity is created, so the listener is in
				// place before the load it waits for is queued.
				Contexts.sharedInstance.framework.sceneManagementServiceOwner.allLoadingCompleted.AddOnce(AllLoadingCompleted);

				frameworkContext.CreateEntity().AddSceneCommand(SceneCommand.Push, changeSceneCommand.targetSceneData);
				Debug.Log("[ Scene Change Progress ] ------ Loading " + changeSceneCommand.targetSceneData.GetSceneName());
			}
		}
		else
		{
			// Normal despawn path: unload what is leaving, then load the target.
			Debug.Log("[ Scene Change Progress ] ------ Despawn Scene Completed");
			ResolvePrevScenes();
		}
	}

	void ResolvePrevScenes()
	{
		Debug.Log("[ Scene Change Progress ] ------ Resolving previous scenes");
		// Only starts the asset unload; the flow continues without waiting for it.
		Resources.UnloadUnusedAssets();
		Contexts.sharedInstance.world.ReplaceCurrentAdjustTrigger(null);
		
		ChangeSceneInfo changeSceneCommand = Contexts.sharedInstance.framework.changeSceneCommand.info;
		
		if (changeSceneCommand.forceReload == false)
		{
			// Without a force reload, a target with the same scene name needs no unloading.
			// Example: a portal whose target scene name equals the current one goes straight to
			// AllUnLoadingCompleted.
			if (string.Equals(changeSceneCommand.currSceneData.GetSceneName(), changeSceneCommand.targetSceneData.GetSceneName()))
			{
				AllUnLoadingCompleted();
				return;
			}
		}
		
		// Chests with a null chest ID are destroyed here; chests that have an ID are left alone.
		foreach (var chestEntity in Contexts.sharedInstance.game.GetGroup(GameMatcher.Chest))
		{
			if (chestEntity.chest.value.GetChestID() == null)
			{
				chestEntity.isDestroyed = true;
			}
		}
		//toggle off root go to skip draw calls etc
		
		Scene sceneToDeactivate = SceneManagementHelper.GetLoadedSceneByName(changeSceneCommand.currSceneData);
		// Hiding the current scene's root objects keeps it from drawing while it unloads or waits
		// in the background.
		if (sceneToDeactivate.IsValid())
		{
			SceneManagementHelper.ToggleSceneRootGO(sceneToDeactivate, false);
		}

		// A force reload or a non-game target tears the overworld down completely. It removes the
		// world's unique zone, controller and overworld components, pops the overworld scene, and
		// pops the current scene too when that scene is not the overworld, so the overworld is
		// never popped twice. AllUnLoadingCompleted runs once the service's unload list empties.
		if (changeSceneCommand.forceReload || changeSceneCommand.targetSceneData.isGameScene == false)
		{
			var worldContext = Contexts.sharedInstance.world;
			if (worldContext.hasCurrentZone)
			{
				worldContext.RemoveCurrentZone();
			}
			if (worldContext.hasSceneController)
			{
				worldContext.RemoveSceneController();
			}
			if (worldContext.hasMainOverworld)
			{
				worldContext.RemoveMainOverworld();
			}	
			
			worldContext.isDestroyOverworldCommand = true;

			Contexts.sharedInstance.framework.sceneManagementServiceOwner.allUnloadingCompleted.AddOnce(AllUnLoadingCompleted);

			frameworkContext.CreateEntity().AddSceneCommand(SceneCommand.Pop, AddressableSingletonScriptableObject<GameConfig>.Instance.scenePortalConfig.overworldSceneData);
			
			Debug.Log("[ Scene Change Progress ] ------ Force reloading or going to NON game scene (like main menu)");

			Debug.Log("[ Scene Change Progress ] ------ Unloading MainOverworld");
			if (!changeSceneCommand.currSceneData.isOverworld)
			{
				Debug.Log("[ Scene Change Progress ] ------ Unloading " + changeSceneCommand.currSceneData.GetSceneName());
				frameworkContext.CreateEntity().AddSceneCommand(SceneCommand.Pop, changeSceneCommand.currSceneData);
			}

			return;
		}

		if (changeSceneCommand.targetSceneData.isGameScene)
		{
			// The target is a game scene here. If the current scene is the overworld, it stays
			// loaded with its roots hidden and nothing is unloaded. Otherwise the current scene is
			// popped only if it is actually loaded, so the relay is never left waiting on a scene
			// that will not unload.
			if (changeSceneCommand.currSceneData.isOverworld && changeSceneCommand.currSceneData.isGameScene)
			{
				AllUnLoadingCompleted();
			}
			else
			{
				Debug.Log("[ Scene Change Progress ] ------ Unloading " + changeSceneCommand.currSceneData.GetSceneName());

				if (changeSceneCommand.currSceneData.IsSceneLoaded())
				{
			
					Contexts.sharedInstance.framework.sceneManagementServiceOwner.allUnloadingCompleted.AddOnce(AllUnLoadingCompleted);
					
					frameworkContext.CreateEntity().AddSceneCommand(SceneCommand.Pop, changeSceneCommand.currSceneData);
				}
				else
				{
					AllUnLoadingCompleted();	
				}
			}
		}
	}

	/// <summary>
	/// Reached directly or through the unloading relay. It marks the game as in-game on the first
	/// entry into a game scene, reloads the save from file on a force reload (respawn at last
	/// save), and clears the game-over flag and the tower timer before loading begins.
	/// </summary>
	void AllUnLoadingCompleted()
	{
		Debug.Log("[ Scene Change Progress ] ------ All UnLoading Completed");

		
		if (Contexts.sharedInstance.framework.hasChangeSceneCommand)
		{
			var sceneInfo = Contexts.sharedInstance.framework.changeSceneCommand.info;
			//if we are actually traveling to a game scene of any sort
			if (sceneInfo.targetSceneData.isGameScene)
			{
				Contexts.sharedInstance.input.HideCursor();
				if (!Contexts.sharedInstance.gameState.isInGame)
				{
					Contexts.sharedInstance.gameState.isInGame = true;
					AchievementManager.UpdateSaveFileAchievementTracking(SaveGameManager.Instance.currSaveSlot);
				}
			}
			
			//if we are respawning at last save
			if (sceneInfo.forceReload)
			{
				SceneData respawnSceneData;
				SaveGameManager.Instance.ReloadPreviousSaveFromFile(null, out respawnSceneData);
			}
		}
		
		Contexts.sharedInstance.framework.isGameOver = false;
		
		if (Contexts.sharedInstance.game.hasInfinityTowerTimer)
		{
			Contexts.sharedInstance.game.RemoveInfinityTowerTimer();
		}

		ResolveNextScene();
	}
	
	/// <summary>
	/// Also called straight from BeginResolveScenes for internal portals, so it cannot assume any
	/// unloading took place.
	/// </summary>
	void ResolveNextScene()
	{
		Debug.Log("[ Scene Change Progress ] ------ Resolve Next Scene");

		Debug.Log("Reset to default fallback visual data");
		Contexts.sharedInstance.game.cutsceneOwner.value = null;
		
		ChangeSceneInfo changeSceneCommand = Contexts.sharedInstance.framework.changeSceneCommand.info;

		//hacky, we do this instead of transit exit animation. Reverting force animated arisen hack
		if (changeSceneCommand.currPortal)
		{
			// Reapplies the current scene's zone visuals whenever the change started from a
			// portal.
			SceneZoneVisualHandler.ChangeVisualSettingsHelper( changeSceneCommand.currSceneData.sceneZoneVisualsData, 0, true);
		}

		if (changeSceneCommand.targetSceneData)
		{
			// The title check is true only when both the current and the target scene are the
			// title scene. In that case a force reload skips the overworld reload below and
			// resolves the title directly.
			Scene targetLoadedScene = SceneManagementHelper.GetLoadedSceneByName(changeSceneCommand.targetSceneData);

			//camera state clean up. should be revamped
			//NOTE: TEMP FIX. this is to handle the remaining isPersistent cameraZoomStackInfo that is relevant from the title to overworld scene state handover
			CameraHelper.PopShipCameraStackInfos(0);
			
			//HACK TO CIRCUMVENT RESET WHEN RELOADING TO OVERWORLD
			var isToTitle = changeSceneCommand.currSceneData == AddressableSingletonScriptableObject<GameConfig>.Instance.scenePortalConfig.titleSceneSceneData
			&& changeSceneCommand.targetSceneData == AddressableSingletonScriptableObject<GameConfig>.Instance.scenePortalConfig.titleSceneSceneData;
			
			// A force reload pushes the overworld first with OnOverworldResetReloaded as the
			// completion callback, and the real target is resolved later from there. Nothing is
			// subscribed to allLoadingCompleted on this path.
			if (changeSceneCommand.forceReload && !isToTitle)
			{
				//delay resolving target scene, we first force reload overworld, then resolve target ySscene.
				//Workaround so everytime we go to first time overworld, no need to recalc/ restore/ amend any path data in overworld/ persistent nav mesh as the nav mesh baked here is the source.
				//This may not be optimal, but i cant figure out a more optimal solution to first time add all links/modifier to nav mesh as heavily depends on all the scene loaded (which can be done if there is a one time global scene persistent nav mesh)

				Debug.Log("[ Scene Change Progress ] ------ Force Reloading overworld");
				frameworkContext.CreateEntity().AddSceneCommand(SceneCommand.Push, AddressableSingletonScriptableObject<GameConfig>.Instance.scenePortalConfig.overworldSceneData, OnOverworldResetReloaded);
			}
			else
			{
				// Already loaded means an internal portal or a retained scene. Roots are
				// re-enabled only when the scene was reinitialized, because only that path hid
				// them in ResolvePrevScenes.
				if (targetLoadedScene.isLoaded)
				{
					if (changeSceneCommand.IsSceneReInitialized())
					{
						SceneManagementHelper.ToggleSceneRootGO(targetLoadedScene, true);
					}

					Debug.Log("[ Scene Change Progress ] ------ Scene is already loaded, skipping ahead to AllLoadingCompleted");
					AllLoadingCompleted();
				}
				else
				{
					// Subscribed before the Push is queued; AllLoadingCompleted fires when the
					// service's load list empties.
					Contexts.sharedInstance.framework.sceneManagementServiceOwner.allLoadingCompleted.AddOnce(AllLoadingCompleted);
					frameworkContext.CreateEntity().AddSceneCommand(SceneCommand.Push, changeSceneCommand.targetSceneData);
					Debug.Log("[ Scene Change Progress ] ------ Loading " + changeSceneCommand.targetSceneData.GetSceneName());
				}
			}
		}
	}

	/// <summary>
	/// Marks the status so the next despawn completion takes the other branch in
	/// OnDespawnSceneCompleted. If the final target is not the overworld, the world despawns again
	/// and that branch hides the overworld roots and pushes the target; otherwise loading is
	/// finished.
	/// </summary>
	void OnOverworldResetReloaded()
	{
		Debug.Log("[ Scene Change Progress ] ------ Overworld Reset Reloaded");
		
		ChangeSceneInfo changeSceneCommandInfo = Contexts.sharedInstance.framework.changeSceneCommand.info;

		var sceneCommandOwner = Contexts.sharedInstance.framework.sceneCommandOwnerEntity;
		sceneCommandOwner.ReplaceSceneChangeStatus(SceneChangeStatus.OverworldForceReloadCompleted);

		//HACK TO FIX MISSING MAIN OVERWORLD WHEN RESPAWNING/ RELOADING
		//TLDR: We now have a persistent harmony MainOverworld (for relic mainly), in order for it to have access to Navigation.BuildNavMeshAsync via portal
		if (changeSceneCommandInfo.targetSceneData.isOverworld == false)
		{
			Debug.Log("[ Scene Change Progress ] ------ Final Target scene is not overworld, cleaning up more overworld scene stuff first");
			// despawn overworld scene first and its stuffs
			Debug.Log("[ Scene Change Progress ] ------ Despawning scene");

			Contexts.sharedInstance.world.isDespawnSceneCommand = true;
		}
		else
		{
			AllLoadingCompleted();   
		}
	}
	
	/// <summary>
	/// Final loading stage. It releases the buffer scene, resets input, respawns players, activates
	/// the target scene and schedules the outro effect. The buffer is released before the command
	/// check, so it is freed even when no command remains.
	/// </summary>
	void AllLoadingCompleted() {
		Contexts.sharedInstance.world.ReplaceCurrentAdjustTrigger(null);
		if (loadingBufferSceneHandler.IsValid())
		{
			Debug.Log("[ Scene Change Progress ] ------ Unloading Buffer Scene");

			loadingBufferSceneHandler.Completed -= BeginResolveScenes;
			Addressables.UnloadSceneAsync(loadingBufferSceneHandler);
			AddressableSingletonScriptableObject<GameConfig>.Instance.scenePortalConfig.loadingBufferScene.ReleaseAsset();
		}

		
		if (!Contexts.sharedInstance.framework.hasChangeSceneCommand)
		{
			return;
		}
		
		var changeSceneInstance = Contexts.sharedInstance.framework.changeSceneCommand.info;
		// For an overworld target, the world's create-overworld flag is set here.
		if (changeSceneInstance.targetSceneData.isOverworld)
		{
			Contexts.sharedInstance.world.isCreateOverworldCommand = true;
		}
		
		Debug.Log("[ Scene Change Progress ] ------ All Loading Completed");
		// Rebuilds the input stack as World with None on top. None is removed later, by
		// RegainPlayersControl's Pop command for game scenes or directly in
		// PostTransitionCompleted otherwise.
		InputStack inputStack = Contexts.sharedInstance.input.inputStack.value;
		inputStack.Clear();
		inputStack.Push(InputState.World);
		inputStack.Push(InputState.None);

		// Damping is zeroed so the camera jumps to the respawned players instead of easing across
		// the map. The original values are captured by the closures below and restored only after
		// the outro effect finishes.
		var originalDamping = new Vector3();
		var camTransposer = Contexts.sharedInstance.view.cameraRoot.value.transposer;
		originalDamping.x = camTransposer.m_XDamping;
		originalDamping.y = camTransposer.m_YDamping;
		originalDamping.z = camTransposer.m_ZDamping;
		camTransposer.m_XDamping = 0;
		camTransposer.m_YDamping = 0;
		camTransposer.m_ZDamping = 0;

		//RESPAWN PLAYERS
		if (changeSceneInstance.targetSceneData.isGameScene)
		{
			// With no target portal, players spawn at overrideSpawnPos inside the target scene.
			if (changeSceneInstance.targetPortal != null)
			{
				RespawnPlayersOrientationHelper.RespawnPlayers(changeSceneInstance.targetPortal);	
			}
			else //targetPortal null aka reset portal from save game respawn (like heart restore etc do)
			{
				RespawnPlayersOrientationHelper.RespawnPlayers(changeSceneInstance.overrideSpawnPos, changeSceneInstance.targetSceneData);
			}
			
			//for proper internal portals
			FlagPlayersAsActive();
			Debug.Log("Players respawn completed, camera settings hard set completed");
			
			//TEMP TEST - RESTORE + PLACE SPIRIT WHEN PLAYER SPAWNED
			SpiritRestoreDefault.RestoreSpirit(out GameEntity spiritEntity, out NavMeshAgent spiritNavAgent);
			
			//set zone at respawn
			if (changeSceneInstance.targetSceneData)
			{
				// The zone is set from the target scene data.
				if (changeSceneInstance.targetSceneData.isGameScene) {
				
					Debug.Log("Setting next zone - all subsequent atlas read should be based on this zone's related atlas");
					var zoneType = changeSceneInstance.targetSceneData.zone;
					Contexts.sharedInstance.world.ReplaceCurrentZone(zoneType); 
				}
			}
			
			//fix for ship not updating pos on reload/ respawn to overworld
			if (!SaveGameManager.Instance.currSaveSlot.isNewSave && !SaveGameManager.Instance.currSaveSlot.isNewSaveNewGamePlus && AddressableSingletonScriptableObject<RuntimeLookupTable>.Instance.TryGet(RuntimeLookupTable.Constants.playerShip, out var obj) && obj != null && obj.activeInHierarchy)
			{

				// Restores the ship pose from the save slot only for saves that are not new, when
				// the ship object is registered and active. Warp moves the NavMeshAgent to the
				// same position, so the agent agrees with the transform.
				obj.transform.position = SaveGameManager.Instance.currSaveSlot.saveGameShipPosition;
				obj.transform.rotation = Quaternion.Euler(SaveGameManager.Instance.currSaveSlot.saveGameShipRotation);
				var navAgent = obj.GetComponentInChildren<NavMeshAgent>();
				if (navAgent != null)
				{
					navAgent.Warp(SaveGameManager.Instance.currSaveSlot.saveGameShipPosition);
				}
			}
		}
		
		var targetLoadedScene = SceneManagementHelper.GetLoadedSceneByName(changeSceneInstance.targetSceneData);
		if (targetLoadedScene.IsValid())
		{
			// Makes the target the active scene, which Unity uses for newly created objects and
			// scene lighting.
			SceneManager.SetActiveScene(targetLoadedScene); 
		}
		
		// The outro effect falls back to the config default, mirroring the intro choice in
		// PreTransition.
		ScreenEffectPlayer transition = AddressableSingletonScriptableObject<GameConfig>.Instance.scenePortalConfig.defaultPostLoadTransition;
		if (changeSceneInstance.transitOutro)
		{
			transition = changeSceneInstance.transitOutro;
		}

		var sceneCommandOwner = frameworkContext.sceneCommandOwnerEntity;
		// TransitOutroStart is set before the wait effect starts. TransitOutroEnd is set only in
		// PostTransitionCompleted after the outro finishes.
		sceneCommandOwner.ReplaceSceneChangeStatus(SceneChangeStatus.TransitOutroStart);

		// Order inside the callbacks: refresh culling, reset the loading effect, play the outro,
		// then restore damping and run PostTransitionCompleted once the outro reports completion.
		AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.waitDurationForOverworldLoadEffect.Play(() =>
		{
			RefreshCullingBounds(); //Refresh Culling bounds right before rendering new scene
			AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.loadingScreenEffect.ResetEffect();
			gameContext.CreateScreenEffectPlayerEntity(transition.name, () =>
			{
				camTransposer.m_XDamping = originalDamping.x;
				camTransposer.m_YDamping = originalDamping.y;
				camTransposer.m_ZDamping = originalDamping.z;
				PostTransitionCompleted();
			});
		});
		
		// Clears the offset, rotation and FOV stacks, pins the virtual camera at its current pose
		// and makes it follow the player target group.
		CameraRootBehaviour camRoot = Contexts.sharedInstance.view.cameraRoot.value;
		var virtualCam = camRoot.virtualCam;
		
		//clean all camera stacks for offset rotation and fov
		Contexts.sharedInstance.view.cameraStacks.offsetStack.Clear();
		Contexts.sharedInstance.view.cameraStacks.rotationStack.Clear();
		Contexts.sharedInstance.view.cameraStacks.fovStack.Clear();
		
		virtualCam.ForceCameraPosition(virtualCam.transform.position, virtualCam.transform.rotation);
		
		virtualCam.m_Follow = camRoot.targetGroup.transform;
		
		//in case the overridecamera React has not finished, skip it ahead
		Contexts.sharedInstance.view.DisableOverrideCamera();
		
		//check last entry flag as gameover flag prompt as GameOverInfinityTower saves the last granted flags, push it to this save slot and can be reloaded later for ui elements for lootable icon and newly granted flags for runas.
		if (Contexts.sharedInstance.game.hasGameOverNoSaveOverride)
		{
			// The run flags and the local-time tick count are copied before the override component
			// is removed. The respawn FSM is enabled and started only if it is registered in the
			// lookup table.
			SaveGameManager.Instance.currSaveSlot.lastInfinityRunFlags = Contexts.sharedInstance.game.gameOverNoSaveOverride.gameOverOverrideFlags;
			SaveGameManager.Instance.currSaveSlot.lastInfinityRunTime = DateTime.Now.Ticks;
			Contexts.sharedInstance.game.RemoveGameOverNoSaveOverride();
			//NOTE: IMPORTANT, only after the above two scripts, this override timer be destroyedto avoid indicator not spawning on Rebirth / GTFO
			if (Contexts.sharedInstance.game.hasInfinityTowerTimer)
			{
				Contexts.sharedInstance.game.RemoveInfinityTowerTimer();
			}

			if (AddressableSingletonScriptableObject<RuntimeLookupTable>.Instance.TryGet(RuntimeLookupTable.Constants.infinityTowerRespawnFsm, out var fsmObj))
			{
				var fsm = fsmObj.GetComponent<PlayMakerFSM>();
				fsm.enabled = true;
				fsm.Fsm.Start();
			}
		}
	}

	/// <summary>
	/// Last stage. For game scenes it returns control, shows the instance title and locks the
	/// cursor; otherwise it pops a None state left on top of the input stack.
	/// </summary>
	void PostTransitionCompleted()
	{
		Debug.Log("[ Scene Change Progress ] ------ Post Transition Completed");
		ChangeSceneInfo changeSceneCommand = Contexts.sharedInstance.framework.changeSceneCommand.info;
		if (changeSceneCommand.targetSceneData.isGameScene)
		{
			RegainPlayersControl();

			var sceneController = Contexts.sharedInstance.world.sceneController.value;
			if (sceneController)
			{
				bool isInternalPortal = IsSceneChangeInternalPortal(); 
				
				//show title display
				Contexts.sharedInstance.gUI.instanceTitlePanel.value.Show(isInternalPortal, sceneController.sceneData, changeSceneCommand.targetPortal);
			}
			
			Cursor.lockState = CursorLockMode.Locked;
		}
		else
		{
			var inputContext = Contexts.sharedInstance.input;
			if (inputContext.GetCurrentInputState() == InputState.None)
			{
				var inputStack = inputContext.inputStack.value;
				inputStack.Pop();
			}
		}
		

		// Destroying the command entity ends the cycle, after which hasChangeSceneCommand is false
		// and a new command can start a fresh transition.
		var sceneCommandOwner = frameworkContext.sceneCommandOwnerEntity;
		sceneCommandOwner.ReplaceSceneChangeStatus(SceneChangeStatus.TransitOutroEnd);

		//destroy change scene entity, for good middman info passing
		frameworkContext.changeSceneCommandEntity.isDestroyed = true;
	}
	
	/// <summary>
	/// Returns false when there is no command or its info is null; otherwise true when the change
	/// did not reinitialize the scene.
	/// </summary>
	public static bool IsSceneChangeInternalPortal()
	{
		if (!Contexts.sharedInstance.framework.hasChangeSceneCommand || Contexts.sharedInstance.framework.changeSceneCommand.info == null)
		{
			return false;
		}
		return !Contexts.sharedInstance.framework.changeSceneCommand.info.IsSceneReInitialized();
	}
	
	/// <summary>
	/// Culling is refreshed only for an overworld target that has a scene controller.
	/// </summary>
	void RefreshCullingBounds()
	{
		ChangeSceneInfo changeSceneCommand = Contexts.sharedInstance.framework.changeSceneCommand.info;
		if (changeSceneCommand.targetSceneData != null)
		{
			if (changeSceneCommand.targetSceneData.isOverworld)
			{
				if (Contexts.sharedInstance.world.hasSceneController)
				{
					Contexts.sharedInstance.world.sceneController.value.RefreshCulling();
				}
			}
		}
	}

	/// <summary>
	/// Walks player ids 0 to playerNum minus 1 and skips ids with no entity. Each found player is
	/// made inactive, stopped and invincible, and a None input state is pushed. FlagPlayersAsActive
	/// and RegainPlayersControl later undo these settings.
	/// </summary>
	void DisablePlayersControl()
	{
		Debug.Log("[ Scene Change Progress ] ------ Disable Players Control, pushing none to input stack");
		for (var i = 0; i < ControllerManager.Instance.playerNum; i++) {
			var entity = Contexts.sharedInstance.game.GetEntityWithPlayerId(i);
			if (entity != null) {
				entity.isInactive = true;
				entity.isMoving = false;
				entity.isInvincible = true;
			}
		}
		Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.None);
	}

	void FlagPlayersAsActive()
	{
		for (var i = 0; i < ControllerManager.Instance.playerNum; i++) {
			var entity = Contexts.sharedInstance.game.GetEntityWithPlayerId(i);
			if (entity != null) {
				// Players inside the ship stay inactive; the animator IsActive flag is set to the
				// opposite of isInactive.
				entity.isInactive = entity.isInShip;
				entity.animator.value.SetBool(AnimatorHash.IsActive, !entity.isInactive);
			}
		}
	}

	/// <summary>
	/// Only invincibility and the None input state are undone here, since FlagPlayersAsActive
	/// already restored activity during loading.
	/// </summary>
	void RegainPlayersControl()
	{
		Debug.Log("[ Scene Change Progress ] ------ Regain Players Control, removing none from input stack");
		for (var i = 0; i < ControllerManager.Instance.playerNum; i++) {
			var entity = Contexts.sharedInstance.game.GetEntityWithPlayerId(i);
			if (entity != null) {
				entity.isInvincible = false;
			}
		}
		Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
	}
}
