/*
 * Builds the per-frame gameplay pipeline as one Entitas Feature, and within each phase Entitas
 * runs the added systems in the order they are added here. Input becomes move direction and speed
 * first, then timers tick and commands are processed. After that come tweens, character and ship
 * movement, combat and feedback, pathfinding and movement resolution, and rendering. Events and
 * player joining follow, and the pipeline ends by clearing commands and running the cleanup
 * collections.
 */
using Entitas;
using ProjectStar.Animations;
using Core;

namespace ProjectStar
{
    public class GameplaySystems : Feature
    {
    public GameplaySystems( Contexts contexts )
        {
            //	* Input-To systems
            Add( new CreateOverworldHandler( contexts ) );

            // Input is turned into a move direction before MoveDirectionToFacing runs, so facing
            // follows this frame's input rather than the previous frame's.
            Add( new InputToMoveDirection( contexts ) );
            Add( new InputToShipMoveDirection(contexts) );
            Add( new MoveDirectionToFacing( contexts ) );
            
            // Max speeds are refreshed ahead of the systems that set the current move speed. All
            // four run before the movement systems further down, so movement in the same pass uses
            // the new values.
            Add( new UpdateMaxMoveSpeed( contexts ) );
            Add( new UpdateShipMaxMoveSpeed( contexts ) );
            Add( new UpdatePlayerCharacterMoveSpeed( contexts ) );
            Add( new UpdateShipMoveSpeed(contexts));
            
            //  Timer
            Add( new TimerUpdater( contexts ) );
            // Timers are advanced before commands are processed, so any value they change is
            // already visible to the command and ability systems below.
            Add( new InfinityTowerTimerUpdater( contexts ) );

            Add( new IFrameTimerUpdater( contexts ) );
            Add( new ShieldEffectCooldownTimerUpdater( contexts ) );

            //  * Process (Player) Commands
            Add( new ProcessAttackCommand( contexts ) );
            // Commands are read here and cleared only near the end of the pipeline, so every
            // system in between sees the same commands for the frame.
            Add(new ProcessRollCommand(contexts));
            Add( new ProcessShipSpellCommand( contexts ) );
            Add( new ProcessInteractCommand( contexts ) );
            Add(new ProcessShipInteractCommand(contexts));
            Add( new ProcessSwapWeaponCommand( contexts ) );

            //  * Move
            Add( new UpdatePositionTween( contexts ) );
            // Movement tweens follow an update, apply, clear sequence. The clear systems sit after
            // every apply system, so the character controller, nav agent, transform and rotation
            // appliers all see the tween state before it is removed.
            Add(new UpdateRotationTween(contexts));

            Add(new TweenCharacterController( contexts ) );
            Add(new TweenNavMeshAgent(contexts));
            Add(new TweenTransform(contexts));
            Add( new TweenRotation( contexts ) );

            Add(new ClearPositionTween(contexts));
            Add(new ClearRotationTween(contexts));

            // Speed tweens use the same update, apply, clear order as the position and rotation
            // tweens above.
            Add( new UpdateSpeedTween( contexts ) );
            Add( new TweenSpeed( contexts ) );
            Add( new ClearSpeedTween( contexts ) );

            // Player character and ship movement run only after all tweens have been applied for
            // this pass.
            Add( new MovePlayerCharacterController( contexts ) );
            Add(new PlayerShipMoveHandler(contexts));
            
            // These ship systems run after PlayerShipMoveHandler, so they work from this frame's
            // ship movement.
            Add(new UpdateShipTurnSpeed(contexts));
            Add(new UpdateShipBoost(contexts));
            Add(new UpdateShipTiltSpeed(contexts));
            Add(new UpdateShipTiltAmount(contexts));
            Add(new UpdateShipSailClothParameters(contexts));
            Add(new UpdateShipCannonRotation(contexts));
            Add(new UpdateShipCollisionVFX(contexts));
            Add(new UpdateShipMoveFeedbacks(contexts));

            Add( new ShipKilledHandler( contexts ) );

            //  * Ability
            Add( new UpdateRollCooldown( contexts ) );
            // Cooldowns are updated here, after this frame's commands have already been processed.
            Add(new CannonCooldownUpdater(contexts));
            
            Add( new UpdateSpiritPosition( contexts ) );
            Add( new UpdateSpiritFacing( contexts ) );

            //  * Events
            Add( new DestinationRelayProcessor( contexts ) );

            Add(new UpdateShipExitSensorRange(contexts));

            Add(new UpdateCombatMode(contexts));
            Add(new ReturnOnDeaggro(contexts));

            //  * Animation
            Add( new UpdateAnimation( contexts ) );

            Add(new FloatSpawner(contexts));

            Add( new CheckInWall( contexts ) );
            
            Add( new TransitionMovementSpeed( contexts ) );
            
            Add(new CollectibleMagnetHandler(contexts));
            Add(new CollectibleCollectedTextHandler(contexts));

            // Feedback Handling
            Add(new ProcessGameOverEvent(contexts));
            Add(new ReviveBeaconHandler(contexts));
            Add(new MonsterDetectionHandler(contexts));
            Add(new ReviveEventHandler(contexts));
            Add(new AttachShipReviveBeacon(contexts));
            Add(new DetachReviveBeacon(contexts));
            Add(new HealRegionHandler(contexts));
            Add(new ReplenishEnemyShipHealthHandler(contexts));
            Add(new UpdateReviveFeedbackHandler(contexts));
            Add(new UpdateInteractLookAt(contexts));
            Add(new UpdateStatsOnEquipEvent(contexts));
            Add(new EquipmentChangedFeedbackSystem(contexts));

            // Health and mana regeneration run before the spell, area and combat systems that
            // follow.
            Add(new HealthRegenerationHandler(contexts));
            Add(new ManaRegenerationHandler(contexts));
            Add(new PurreMagicManaRegenerationHandler(contexts));
            
            // Abilities
            Add(new SpellSystems(contexts));
            // SpellSystems, AoeSystems and CombatSystems are each added as a single entry.
            // Whatever they contain runs at this point, after regeneration and before the gun and
            // pathfinding systems.
            Add(new AoeSystems(contexts));
            Add( new CombatSystems( contexts ) );
            
            Add(new MonsterEnteredCombatMode(contexts));
            Add(new MonsterExitedCombatMode(contexts));
            Add(new UpdateMonsterRecovery(contexts));
            
            // Gun Systems
            Add(new GunReloadHandler(contexts));
            Add(new GunReloadTimerUpdate(contexts));
            Add(new NotEnoughGunAmmoEventHandler(contexts));
            Add(new UpdateSaveStoneMode(contexts));
            Add(new UpdateDockRepairMode(contexts));
            
            Add(new HealerTargetsUpdateHandler(contexts));
            Add(new PotentialHealTargetUpdateHandler(contexts));
            Add(new StarGuideArrowRotationHandler(contexts));

            // Pathfinding
            Add( new WorldSystems(contexts) );
            // Navigation runs in this order: world and ship events, AI decisions, nav mesh agent
            // updates and ship pathing, then movement resolution. Monsters and ships therefore
            // resolve movement from targets set earlier in the same pass.
            Add(new ShipEventSystems(contexts));
            Add( new AISystems(contexts) );
            Add( new UpdateNavMeshAgent(contexts) );
            Add(new SetFacingForNavMeshAgent(contexts));
            Add( new CheckShipForwardPosition(contexts) );
            Add(new CalculateShipPath(contexts));
            Add(new UpdateShipNavMeshAgent(contexts));
            Add( new MoveToFinalPoint(contexts) );
            Add( new ResolveMonsterMovement( contexts ) );
            Add(new ResolvePlayerShipMovement(contexts));

            // Monster attack animations start only after monster movement has been resolved.
            Add(new StartMonsterAttackAnimation(contexts) );
            
            // Cameras Effects
            Add(new PlayerZoomCamera(contexts));
            
            // Walls
            Add(new InvisibleWallHandler(contexts));
            
            Add( new UpdateFogAmount(contexts) );

            // Map exploration: the terrain cells and map icon spots the players reach
            Add(new TerrainExplorationHandler(contexts));
            Add(new MapIconWorldExplorationHandler(contexts));

            //  * Renders

            Add( new ForceAllFrontFacingMonsters( contexts ) );
            
            // Render facing and animator parameters are set after all movement and combat logic,
            // so the visuals reflect this frame's final state.
            Add(new UpdateRenderTransformFacing(contexts));
            Add(new SetPlayerCharacterAnimatorParameters(contexts));
            Add(new SetMonsterAnimatorParameters(contexts));
            Add(new UpdateAnimatorSpeeds(contexts));
            
            // visual hit stop
            Add(new ApplyHitStop(contexts));
            // Hit stop is applied and then cleared in pairs, first the transform effect and then
            // the animation effect.
            Add(new ClearHitStop(contexts));
            Add(new ApplyAnimationHitStop(contexts));
            Add(new ClearAnimationHitStop(contexts));

            Add(new UpdateVFXPosition(contexts));
            // VFX positions are updated before finished VFX are cleared, so nothing is moved after
            // being removed.
            Add(new ClearCompletedVFX(contexts));

            //spawn non combat vfx
            Add(new SpawnNonCombatText( contexts ) );

            //colour zone handler
            Add(new ZoneUpdateSystem(contexts));

            // player roll spark
            Add(new CreateRollSparkVFX(contexts));

            Add(new UnitTintHandler(contexts));
            
            // Killed monsters are destroyed before the event systems below run.
            Add(new DestroyKilledMonster( contexts ));
            
            // Events
            Add(new GameEventSystems(contexts));
            
            Add(new NotEnoughManaEventHandler(contexts));
            
            Add(new InputStackListenerSystems(contexts));
            
            Add(new RestTriggeredInvisibleWallMovement(contexts));
            Add(new RestTriggeredEventHandler(contexts));
            
            // Player join and leave flow. Prompts for adding and removing players and for
            // controller connects are handled before players are spawned or despawned in the same
            // pass.
            Add(new PromptAddPlayerSystem(contexts));
            Add(new PromptRemovePlayerSystem(contexts));
            Add(new PromptPlayerControllerConnectSystem(contexts));
            Add(new PromptPlayerConnectQueueHandler(contexts));
            Add(new SpawnPlayerSystem(contexts));
            Add(new DespawnPlayerSystem(contexts));
            
            Add(new UpdateInteractableStatus(contexts));

            Add(new ScreenEffectsHandlerSystem(contexts));

            Add(new UpdateUIButtonHeldHandler(contexts));
            
            // Monster Health based on number of Players connected
            Add(new UpdateMonsterHealthCoOpMode(contexts));
            Add(new UpdateMonsterHealthDifficulty(contexts));
            Add(new UpdateCharacterGenderSystem(contexts));

            // Timers
            Add(new TimerCallbackHandler(contexts));

            // Handle Ship Revive
            Add(new PlayerShipReviveTakeDamageHandler(contexts));
            
            Add(new EquipmentUpgradeShopDialogueReactHandler(contexts));
            Add(new EquipmentUpgradeShopDialogueReactReactiveHandler(contexts));

            // Interactable
            Add(new PuzzleInitializeSystem(contexts));
            // Puzzle systems run from initialisation through interaction and feedback to reset and
            // completion, in that order each frame.
            Add(new PuzzleDeactivateHandler(contexts));
            Add(new PuzzleInteractionHandler(contexts));
            Add(new PuzzleActivateFeedbackHandler(contexts));
            Add(new PuzzleFeedbackUpdateHandler(contexts));
            Add(new PuzzleVicinityHandler(contexts));
            Add(new PuzzleResetHandler(contexts));
            Add(new PuzzleCompletionHandler(contexts));

            // Scene System
            Add(new SceneZoneVisualHandler(contexts));
            
            // Chest System
            Add(new ChestIDCollectedHandler(contexts));
            
            // Cut Scene 
            Add(new CutSceneActiveHandler(contexts));
            Add(new CutSceneDeactiveHandler(contexts));
            Add(new CutSceneFastForwardHandler(contexts));
            //  * Clear Input commands
            Add( new ClearAttackCommand( contexts ) );
            // The command clear systems sit after every system that reads commands, so commands
            // are removed only once all their readers have run.
            Add(new ClearRollCommand(contexts));
            Add(new ClearSpellCommand(contexts));
            Add(new ClearInteractCommand(contexts));
            Add(new ResetRollCount(contexts));

            Add( new LootDropHandler( contexts ) );
            // Loot drops and lifetime expiry run after the commands have been cleared.
            Add(new LifetimeExpireHandler( contexts ) );
            
            Add(new UpdateQuestFsmSystem(contexts));

            Add(new InteractableCleanup(contexts));
            
            // 2P MODE CO OP
            Add(new ClearInputEventsCleanupSystem(contexts));
            // Overworld handler teardown runs near the end and pairs with CreateOverworldHandler
            // at the start of the pipeline.
            Add(new DestroyOverworldHandler(contexts));

            // cleanup systems to be added last

            Add(new GameObjectDestroyedCleanup(contexts));

            // general game cleanup system collection, added last
            Add(new GameCleanupSystems(contexts));
        }
    }
}
