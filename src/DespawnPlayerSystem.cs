/*
 * Removes the second player (player id 1) when a RemovePlayerEvent entity appears, and returns the
 * game to single player. If a scene change is pending, the player is removed at once. Otherwise
 * input is pushed to UI and a tint fade plays while the player is made inactive and cut off from
 * collision, float, revive beacon, spells, camera and health HUD. After the delay, a DOTween
 * sequence pops the UI state and does the full removal. That removal reverts equipment effects,
 * moves the player off camera, strips its components, unlinks its GameObject and clears co-op
 * mode.
 */
using Entitas;
using UnityEngine;
using Entitas.Unity;

using DG.Tweening;
using Cinemachine;
using Gardaro;

using System.Collections.Generic;
using ProjectStar;

public class DespawnPlayerSystem : IExecuteSystem
{ 
    private GameContext context;
    private WorldContext worldContext;
    private IGroup<GameEntity> entities;

    public DespawnPlayerSystem(Contexts contexts)
    {
        this.context = contexts.game;
        this.worldContext = contexts.world;

        entities = context.GetGroup(GameMatcher.AnyOf(GameMatcher.RemovePlayerEvent));
    }

    public void Execute()
    {
        // With no scene controller, the event entities are left untouched and handled on a later
        // frame once one exists.
        if (worldContext.sceneControllerEntity == null) return;

        foreach (GameEntity e in entities)
        {
            Debug.Log("[DespawnPlayerSystem] --- RemovePlayerEvent detected");

            // Only player 1 is ever despawned; if no such player exists, the event is simply
            // discarded.
            if (Contexts.sharedInstance.game.GetEntityWithPlayerId(1) != null)
            {
                // During a pending scene change, the fade and its delay are skipped and removal
                // happens in this frame.
                if (Contexts.sharedInstance.framework.hasChangeSceneCommand)
                {
                    DespawnPlayerHandlerImmediate();
                }
                else
                {
                    DespawnPlayerStart();
                }
            }

            e.isDestroyed = true;
        }
    }

    void DespawnPlayerStart()
    {
        Debug.Log("[DepsawnPlayerSystem] ---- DespawnPlayerStart");

        // Pushes the UI input state for the length of the fade; DespawnPlayerStartCompleted pops
        // it, so the two must stay paired or input stays locked to UI.
        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);

        GameEntity playerEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);
        TinterSequenceConfig player2Config = AddressableSingletonScriptableObject<GameConfig>.Instance.player.bodyFadeTinterSequenceConfig;
        playerEntity.animator.value.GetComponent<TinterAnimationEventBehaviour>().Tinter_TintBody(player2Config);

        // The removal waits until the tint has faded in and held; for example, fadeInDuration 0.5
        // and stayDuration 1.0 give a wait of 1.5 seconds.
        float delay = player2Config.fadeInDuration + player2Config.stayDuration;

        Sequence s = DOTween.Sequence();
        s.AppendInterval(delay);
        s.AppendCallback(DespawnPlayerStartCompleted);

        // While the tint is playing, we will keep the player alive but knock them out of the action
        // Disable all contact with them
        playerEntity.isInactive = true;
        // The controller is turned off to stop contact during the fade; DespawnPlayer turns it
        // back on before the components are removed.
        playerEntity.characterController.value.enabled = false;
        RemoveSecondPlayerFloat();
        ShutdownReviveBeacon(playerEntity);

        RemoveAllAttachedSpells(playerEntity);

        CinemachineTargetGroup group = Contexts.sharedInstance.view.cameraRoot.value.targetGroup;
        if (group)
        {
            Transform playerTransform = playerEntity.transform.value;
            group.RemoveMember(playerTransform);
        }

        // The health HUD hidden here is shown again by PostDespawnReset once the full removal has
        // run.
        Contexts.sharedInstance.gUI.playerHUD.value.GetPlayerHealthHUD(playerEntity.playerId.value).gameObject.SetActive(false);
        playerEntity.transform.value.GetComponent<PlayerBehaviour>().FadeOutCatShadowAndReflection(1.0f);
    }

    void DespawnPlayerStartCompleted()
    {
        Debug.Log("[DepsawnPlayerSystem] ---- DespawnPlayerStartCompleted");

        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.UI);

        DespawnPlayerHandlerImmediate();
    }

    void DespawnPlayerHandlerImmediate()
    {
        Debug.Log("[DepsawnPlayerSystem] ---- DespawnPlayerHandlerImmediate");

        DespawnPlayer();
        // Co-op mode is cleared after DespawnPlayer, even when DespawnPlayer found no scene
        // controller or no player to remove.
        Contexts.sharedInstance.gameState.isCoOpMode = false;
        Debug.Log("co op false");
    }

    void RemoveAllAttachedSpells(GameEntity playerEntity)
    {
        if(playerEntity.hasSpellTracker)
        {
            Dictionary<SpellLevelConfig, List<GameEntity>> spellTracker = playerEntity.spellTracker.value;
            foreach (KeyValuePair<SpellLevelConfig, List<GameEntity>> kvp in spellTracker)
            {
                foreach (GameEntity spell in kvp.Value)
                {
                    if (spell.hasLifetime)
                    {
                        // Setting elapsed equal to value marks each timed spell's lifetime as used
                        // up; spells without a lifetime are only dropped from the tracker when it
                        // is cleared.
                        spell.lifetime.elapsed = spell.lifetime.value;
                    }
                }
            }
            spellTracker?.Clear();
        }
    }

    void RemoveSecondPlayerFloat()
    {
        GameEntity player2 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);
        // The float's linked entity is told to stop, the float is detached from the player's
        // hierarchy and the reference is removed. This runs at fade start and again in the full
        // removal; the second call finds no float left.
        if(player2.hasAttachableFloat)
        {
            (player2.attachableFloat.attachableFloat.GetEntityLink().entity as GameEntity).animator.value.SetTrigger("isStopped");
            player2.attachableFloat.attachableFloat.transform.SetParent(null);
            player2.RemoveAttachableFloat();
        }
    }

    void DespawnPlayer()
    {
        // Unity object truthiness: a missing or destroyed scene controller skips the whole
        // removal.
        if (Contexts.sharedInstance.world.sceneController.value)
        {
            CinemachineTargetGroup group = Contexts.sharedInstance.view.cameraRoot.value.targetGroup;

            GameEntity playerEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

            if (playerEntity != null)
            {
                GameEntity player1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);

                if (player1 != null)
                {
                    // Objective interaction is handed to player 0 before player 1 is torn down.
                    Contexts.sharedInstance.game.ReplaceObjectiveInteractor(player1);
                }

                // Equipment effects are reverted while the entity still has its components,
                // because RemoveAllComponents below takes away equippedItems and combatAgent.
                ForceRemoveAdvancedStatsModifiers(playerEntity);

                GameplayHelper.UpdatePlayerModelSize(playerEntity);

                Transform playerTransform = playerEntity.transform.value;
                RemoveSecondPlayerFloat();

                if (group)
                {
                    group.RemoveMember(playerTransform);
                }

                // When player 1 leaves from inside the ship, the exit camera effect plays toward
                // player 0's position and the ship exit parameters are set.
                if (playerEntity.isInShip)
                {
                    ShipExitCamEffect shipExitCamEffect = AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipConfig.exitShipCamEffect;
                    shipExitCamEffect.SetExitPos(Contexts.sharedInstance.game.GetEntityWithPlayerId(0).transform.value.position);
                    shipExitCamEffect.Play();
                    GameEntity shipEntity = Contexts.sharedInstance.game.playerShipEntity;
                    ShipExitEventHandler.SetShipExitParameters(playerEntity, shipEntity);
                }

                playerEntity.animator.value.WriteDefaultValues();

                ShutdownReviveBeacon(playerEntity);
                RespawnPlayersOrientationHelper.ResetPlayerStateHelper(playerEntity);
                PlayerBehaviour playerBehaviour = playerEntity.transform.value.GetComponent<PlayerBehaviour>();
                playerBehaviour.transform.position = SingletonMonoBehaviour<GameObjectManager>.Instance.offCameraPos;
                Object.Destroy(playerBehaviour.GetComponent<PlayerWallCollision>());

                playerBehaviour.DisablePlayer();
                // Turns back on the controller that DespawnPlayerStart turned off, so the
                // GameObject keeps an enabled controller after its entity is gone.
                playerEntity.characterController.value.enabled = true;
                // After this line, the entity has no components, so the rest of the method works
                // only through playerBehaviour and player 0.
                playerEntity.RemoveAllComponents();
                UnityEntitasHelper.SafeUnlink(playerTransform.gameObject, true);

                SingletonMonoBehaviour<ControllerManager>.Instance.EnableSinglePlayerMode();

                GameEntity player0Entity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
                if(player0Entity != null && player0Entity.hasReviveBeaconReference)
                {
                    GameEntity reviveBeacon = player0Entity.reviveBeaconReference.value;
                    if(reviveBeacon != null && reviveBeacon.hasReviveBeacon)
                    {
                        reviveBeacon.reviveBeacon.currentReviveProgress = 2.0f;
                    }
                }

                PostDespawnReset(playerBehaviour);
            }
        }
    }

    /// <summary>
    /// Shuts down the beacon entity indexed by this player, then destroys every GUI entity for the
    /// player's id that carries a revive bar; a null player does nothing.
    /// </summary>
    void ShutdownReviveBeacon(GameEntity playerEntity)
    {
        if(playerEntity != null)
        {
            // Shutdown is executed on the beacon object
            GameEntity beacon = Contexts.sharedInstance.game.GetEntityWithReviveBeacon(playerEntity);
            if (beacon != null)
            {
                ReviveBeaconBehaviour behaviour = beacon.transform.value.GetComponent<ReviveBeaconBehaviour>();
                if (behaviour != null)
                {
                    behaviour.Shutdown(true);
                }
            }

            // Remove UI Elements that are attached if there are any
            foreach (GUIEntity gUIEntity in Contexts.sharedInstance.gUI.GetEntitiesWithGameEntityId(playerEntity.id.value))
            {
                if (gUIEntity.hasReviveBar)
                {
                    gUIEntity.isDestroyed = true;
                }
            }
        }
    }

    void PostDespawnReset(PlayerBehaviour playerBehaviour)
    {
        // The HUD is looked up by the behaviour's playerID because the entity's components are
        // already gone by this point.
        PlayerHealthHUD hud = Contexts.sharedInstance.gUI.playerHUD.value.GetPlayerHealthHUD(playerBehaviour.playerID);

        if (hud != null)
        {
            hud.gameObject.SetActive(true);
        }

        playerBehaviour.ResetCatShadowAndReflectionAlpha();
    }

    /// <summary>
    /// Walks both the equipment list and the trinket list, so trinket abilities are reverted the
    /// same way as gear abilities.
    /// </summary>
    void ForceRemoveAdvancedStatsModifiers(GameEntity playerEntity)
    {
        ForceRemoveAdvancedStatsModifiersHelper(playerEntity, playerEntity.equippedItems.value.GetEquipmentList());
        ForceRemoveAdvancedStatsModifiersHelper(playerEntity, playerEntity.equippedItems.value.GetTrinketList());
    }

    void ForceRemoveAdvancedStatsModifiersHelper(GameEntity playerEntity, IEnumerable<Equipment> equipmentItems)
    {
        CombatAgent combatAgent = playerEntity.combatAgent.value;

        foreach (Equipment equipment in equipmentItems)
        {
            foreach (LevelableEquipmentAbilityData abilityInfo in equipment.GetCurrentlyEquippedAbilities())
            {
                // The three type checks are separate ifs, and each undoes one kind of effect: a
                // stat modifier removed by type and value, a damage parameter removed from the
                // combat agent, or unlock flags relocked for this player. Each handled ability is
                // also marked unequipped.
                if (abilityInfo.ability.abilityType == EquipmentAbility.AbilityType.ADVANCED_STAT_ADJUSTMENT)
                {
                    AbilityStatAdjustmentInfo info = abilityInfo.ability.statAdjustment;
                    playerEntity.advancedStatModifiers.value.RemoveModifier(info.statType, info.value);
                    abilityInfo.equipped = false;
                }

                if (abilityInfo.ability.abilityType == EquipmentAbility.AbilityType.DAMAGE_PARAMETER_ADJUSTMENT)
                {
                    combatAgent.modifiers.Remove(abilityInfo.ability.parameter);
                    abilityInfo.equipped = false;
                }

                if (abilityInfo.ability.abilityType == EquipmentAbility.AbilityType.UNLOCK_FLAG)
                {
                    abilityInfo.ability.unlockFlags.Lock(playerEntity);
                    abilityInfo.equipped = false;
                }
            }
        }
    }
}
