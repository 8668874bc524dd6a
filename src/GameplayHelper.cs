/*
 * Static helpers that answer gameplay questions and apply small gameplay actions by reading and
 * writing the shared contexts (Contexts.sharedInstance), the GameConfig asset loaded through
 * AddressableSingletonScriptableObject, and SaveGameManager's current save slot. They cover time
 * scale, the player ship's health, ammo, cooldowns and UI, and sprite culling fades run with
 * DOTween sequences. They also handle reviving, NG+ and MewGame save flags, and reward grants that
 * load a save file, change it and write it back. The class holds no state of its own, so every
 * result depends on what those singletons hold when it is called. Many MewGame and NG+ helpers
 * have a parameterless overload that forwards the current save slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Gardaro;
using Rewired;
using UnityEngine;
using Gardaro.ProjectStar;
using ProjectStar;
using Tween = PrimeTween.Tween;

/// <summary>
/// Every member is static and keeps no fields; callers must have the contexts, the config assets
/// and, for save-related calls, SaveGameManager.Instance ready first.
/// </summary>
public static class GameplayHelper
{
    /// <summary>
    /// Writes Unity's global Time.timeScale, which speeds up or slows down everything driven by
    /// scaled time; calling with no argument restores normal speed.
    /// </summary>
    public static void SetTimeScale(float timeScale = 1f)
    {
        Time.timeScale = timeScale;
    }

    /// <summary>
    /// Use this to revert time scale to Game Time Scale after changing it with SetTimeScale()
    /// </summary>
    public static void RevertTimeScale()
    {
        // Any DOTween tween registered under this string id is killed before the scale is
        // reapplied, so nothing under that id keeps running after the revert.
        DOTween.Kill("CutSceneFastForwardTween");
        SetTimeScale(GetTimeScale());
    }

    /// <summary>
    /// Checks run in a fixed order: a cutscene returns the cutscene scale; a pending scene change,
    /// game over, or a missing scene controller returns 1; a missing FastFurwards flag returns 1;
    /// only then is the configured fast-forward scale used. For example, outside a cutscene with a
    /// loaded scene, the flag set and a config value of 2, the result is 2. The flag check reads
    /// the current save slot, so that slot must exist once the earlier checks pass.
    /// </summary>
    public static float GetTimeScale()
    {
        if (Contexts.sharedInstance.game.isInCutscene)
        {
            return GetCutSceneTimeScale();
        }

        // Read before any early return, so the GameConfig asset must be loaded even when the
        // method ends up returning 1.
        float fastforwardScale = AddressableSingletonScriptableObject<GameConfig>.Instance.mewGameSettings.timeScale;
        float normalScale = 1.0f;
        bool isGameOver = Contexts.sharedInstance.framework.isGameOver;
        // Both the component and its value must be present; a component whose controller is null
        // counts as no core scene.
        bool hasCoreGameScene = Contexts.sharedInstance.world.hasSceneController &&
                                Contexts.sharedInstance.world.sceneController.value != null;
        // If anything is nullifying the core game scene
        if (Contexts.sharedInstance.framework.hasChangeSceneCommand || isGameOver || !hasCoreGameScene)
        {
            return normalScale;
        }

        if (!HasMewGameFlag(MewGameFlags.FastFurwards))
        {
            return normalScale;
        }

        return fastforwardScale;
    }
    
    /// <summary>
    /// Constant 1.0; GetTimeScale returns it whenever the game context is flagged as in a cutscene.
    /// </summary>
    public static float GetCutSceneTimeScale()
    {
        return 1.0f;
    }

    /// <summary>
    /// Entry count of the exp table plus one, e.g. 10 entries give 11. This value is separate from
    /// the levelCap that IsPlayerAtMaxLevel compares against.
    /// </summary>
    public static int GetPlayerMaxLevel()
    {
        return AddressableSingletonScriptableObject<ExpTable>.Instance.expTable.Count + 1;
    }

    /// <summary>
    /// Compares against the config levelCap, not GetPlayerMaxLevel; the &gt;= also treats a level
    /// above the cap as maxed.
    /// </summary>
    public static bool IsPlayerAtMaxLevel()
    {
        return Contexts.sharedInstance.gameState.level.value >= 
              AddressableSingletonScriptableObject<GameConfig>.Instance.player.levelCap;
    }

    /// <summary>
    /// Blueprints and equipped spells draw from one pool of slots, unlocked by level thresholds.
    /// With thresholds [1, 5, 10] and level 6, two slots are open, so one blueprint plus one spell
    /// already counts as full.
    /// </summary>
    public static bool IsShipItemSlotsFull()
    {
        int slotCount = GetPlayerLevelUnlockedThresholdSlots(out _, AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipConfig.shipBlueprintSlotsThreshold);
        ShipBlueprintCollection blueprintCollection = Contexts.sharedInstance.game.equippedShipBlueprints.value;
        EquippedSpells equippedSpells = Contexts.sharedInstance.game.equippedPlayerShipSpells.value;

        return blueprintCollection.GetCollection().Count() + equippedSpells.GetEquippedSpellsCount() >= slotCount;
    }

    /// <summary>
    /// Asks Rewired for all players and returns true as soon as any one has a mouse among its
    /// controllers.
    /// </summary>
    public static bool HasMouseInput()
    {
        foreach (Player p in ReInput.players.AllPlayers)
        {
            if (p.controllers.hasMouse) return true;
        }

        return false;
    }

    /// <summary>
    /// "Locked" here only means that a portal or chest component on the same object has a
    /// requiredKey set; whether the player holds that key is not checked. A null behaviour or an
    /// object with neither component returns false.
    /// </summary>
    public static bool IsInteractableRequiredKeyLocked(InteractableBehaviour interactableBehaviour)
    {
        if (interactableBehaviour != null)
        {
            InstancePortalBehaviour ipb = interactableBehaviour.GetComponent<InstancePortalBehaviour>();
            ChestBehaviour cb = interactableBehaviour.GetComponent<ChestBehaviour>();
            if ((ipb != null && ipb.requiredKey != null) || (cb != null && cb.requiredKey != null))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Viewport space runs from 0 to 1 on both axes, and the edges count as outside because the
    /// comparisons use &lt;= and &gt;=, e.g. x = 1.0 is out of view. Only x and y are tested; the
    /// depth in z is ignored.
    /// </summary>
    public static bool IsObjectOutOfViewport(Vector3 worldPos)
    {
        Vector2 camViewportBottomLeft = new Vector2(0, 0);
        Vector2 camViewportTopRight = new Vector2(1, 1);
        Vector3 objScreenPos = Contexts.sharedInstance.view.mainCameraEntity.camera.value.WorldToViewportPoint(worldPos);
        bool isOutOfCameraView = false;
        if (objScreenPos.x <= camViewportBottomLeft.x ||
            objScreenPos.x >= camViewportTopRight.x || objScreenPos.y <= camViewportBottomLeft.y
            || objScreenPos.y >= camViewportTopRight.y)
        {
            isOutOfCameraView = true;
        }

        return isOutOfCameraView;
    }

    /// <summary>
    /// Rebuilds the ship's cannon cooldowns from config defaults and the percentage reductions
    /// granted by equipped blueprints. Positive sums shorten both the stored full duration (the
    /// cache fields) and the cooldown currently running; a sum of zero or less leaves both
    /// unchanged. Without a ship or a cannonCooldown component the method returns before touching
    /// anything.
    /// </summary>
    public static void UpdatePlayerShipAmmoCooldown()
    {
        GameEntity ship = Contexts.sharedInstance.game.playerShipEntity;
        float adjustmentRegular = 0;
        float adjustmentSpecial = 0;

        float defaultAmmoCDRegularDuration = AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipConfig.regularAmmoCooldown;
        float defaultAmmoCDSpecialDuration = AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipConfig.specialAmmoCooldown;
        // Return if there is no ship
        if (ship == null || ship.hasCannonCooldown == false)
        {
            return;
        }

        if (ship != null)
        {
            // The caches are reset to the defaults first, so the final cache values depend only on
            // the current blueprints and not on earlier calls.
            ship.cannonCooldown.regularCache = defaultAmmoCDRegularDuration;
            ship.cannonCooldown.specialCache = defaultAmmoCDSpecialDuration;
        }
        // Return if there is no ship
        if (ship != null)
        {
            // Adjustments from every ADVANCED_STAT_ADJUSTMENT ability on every equipped blueprint
            // add together; abilities without a statAdjustment are skipped.
            foreach (var bp in Contexts.sharedInstance.game.equippedShipBlueprints.value.GetCollection())
            {
                foreach (var ability in bp.itemData.shipBlueprintAbilities)
                {
                    if (ability.abilityType == ShipBlueprintAbility.ShipAbilityType.ADVANCED_STAT_ADJUSTMENT &&
                        ability.statAdjustment != null)
                    {
                        if (ability.statAdjustment.shipStatType == ShipAdvancedStatType.
                                REGULARAMMO_COOLDOWN_PERCENTAGE_ADJUSTMENT)
                        {
                            adjustmentRegular += ability.statAdjustment.value;
                        }

                        if (ability.statAdjustment.shipStatType == ShipAdvancedStatType.
                                SPECIALAMMO_COOLDOWN_PERCENTAGE_ADJUSTMENT)
                        {
                            adjustmentSpecial += ability.statAdjustment.value;
                        }
                    }
                }
            }

            // A percentage sum becomes a multiplier, e.g. abilities of 10 and 15 give 25, so 1 -
            // 25/100 = 0.75, and a 2-second default becomes 1.5 seconds.
            float cdMultiplierRegular = 1.0f - adjustmentRegular / 100.0f;
            if (adjustmentRegular <= 0)
            {
                cdMultiplierRegular = 1;
            }

            float cdMultiplierSpecial = 1.0f - adjustmentSpecial / 100.0f;
            if (adjustmentSpecial <= 0)
            {
                cdMultiplierSpecial = 1;
            }

            // The caches are rebuilt from the defaults, but the running regular and special values
            // are scaled in place, so each call multiplies whatever time is left on them.
            ship.cannonCooldown.regular *= cdMultiplierRegular;
            ship.cannonCooldown.special *= cdMultiplierSpecial;

            ship.cannonCooldown.regularCache = defaultAmmoCDRegularDuration * cdMultiplierRegular;
            ship.cannonCooldown.specialCache = defaultAmmoCDSpecialDuration * cdMultiplierSpecial;
        }
    }

    /// <summary>
    /// Counts thresholds at or below the player's level and stops at the first one above it, which
    /// is returned through the out parameter. The list is expected in ascending order, because
    /// counting stops there. Example: thresholds [1, 5, 10] at level 7 return 2 with next = 10. If
    /// every threshold is reached, or the list is empty, the out value stays 0.
    /// </summary>
    public static int GetPlayerLevelUnlockedThresholdSlots(out int nextLockedThresholdLevel, List<int> thresholds)
    {
        List<int> thresholdLevelSteps = thresholds;
        int currentLevel = Contexts.sharedInstance.gameState.level.value;
        int unlockedSlotsCount = 0;
        nextLockedThresholdLevel = 0;

        foreach (var stepLevel in thresholdLevelSteps)
        {
            if (currentLevel >= stepLevel)
            {
                unlockedSlotsCount++;
            }
            else
            {
                nextLockedThresholdLevel = stepLevel;
                break;
            }
        }

        return unlockedSlotsCount;
    }

    /// <summary>
    /// Only chests marked Overworld in the requested region are counted. A chest counts as unlocked
    /// when its ChestID is a key in the current save file's chest table
    /// (SaveGameChestID.currSaveFileInstance).
    /// </summary>
    public static void GetMapRegionChestCompletionInfo(MapRegion mapRegion, out int unlockedCount, out int totalChestCount)
    {
        totalChestCount = 0;
        unlockedCount = 0;
        // check chestdatabase against saved data
        foreach (KeyValuePair<string, ChestID> keyValuePair in AddressableSingletonScriptableObject<ChestDatabase>.Instance.contentTable)
        {
            ChestID chestID = keyValuePair.Value;
            if (chestID.chestUsage == ChestID.ChestUsage.Overworld)
            {
                if (chestID.mapRegion == mapRegion)
                {
                    totalChestCount += 1;
                    if (SaveGameChestID.currSaveFileInstance.ContainsKey(chestID) == true)
                    {
                        unlockedCount += 1;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Unlike the region version, this counts every chest in the database regardless of usage or
    /// region, and checks each against the given save's savedChestData.
    /// </summary>
    public static void GetGameTotalChestCompletionInfo(SaveGameData saveData, out int unlockedCount, out int totalChestCount)
    {
        totalChestCount = 0;
        unlockedCount = 0;
        // check chestdatabase against saved data
        foreach (KeyValuePair<string, ChestID> keyValuePair in AddressableSingletonScriptableObject<ChestDatabase>.Instance.contentTable)
        {
            totalChestCount += 1;
            if (saveData.savedChestData.ContainsKey(keyValuePair.Value))
            {
                unlockedCount += 1;
            }
        }
    }
    /// <summary>
    /// Same count for the save slot currently loaded in SaveGameManager.
    /// </summary>
    public static void GetGameTotalChestCompletionInfo(out int unlockedCount, out int totalChestCount)
    {
        GetGameTotalChestCompletionInfo(SaveGameManager.Instance.currSaveSlot, out unlockedCount, out totalChestCount);
    }

    /// <summary>
    /// A ship flagged isKilled is first restored: its death particles stop, its tint resets, its
    /// revive beacon shuts down and the reference is removed, and the flag is cleared. The ship is
    /// then healed by its full max health whether or not it was killed. Requires the ship to have
    /// transform and combatAgent components.
    /// </summary>
    public static void HealAndRevivePlayerShip()
    {
        if (Contexts.sharedInstance.game.playerShipEntity == null)
        {
            return;
        }

        GameEntity ship = Contexts.sharedInstance.game.playerShipEntity;
        PlayerShipBehaviour playerShipBehaviour =
            ship.transform.value.GetComponent<PlayerShipBehaviour>();

        if (ship.isKilled)
        {
            // Unity's bool conversion of the component, false when the ship's transform has no
            // PlayerShipBehaviour.
            if (playerShipBehaviour)
            {
                // Passing true to ParticleSystem.Stop also stops child particle systems.
                playerShipBehaviour.killedParticles.Stop(true);
                HitTintConfig htc =
                    AddressableSingletonScriptableObject<GameConfig>.Instance.hitTintColorConfig;
                ship.ReplaceTint(TintType.RESET, Color.black, htc.tintDurationShip);
            }

            if (ship.hasReviveBeaconReference)
            {
                GameEntity reviveBeacon = ship.reviveBeaconReference.value;
                ReviveBeaconBehaviour rbb = reviveBeacon.transform.value.GetComponent<ReviveBeaconBehaviour>();
                rbb.Shutdown(true);
                ship.RemoveReviveBeaconReference();
            }

            ship.isKilled = false;
        }

        CombatAgent agent = ship.combatAgent.value;
        agent.Heal(agent.health.maxValue);
    }

    /// <summary>
    /// Uses health at or below zero rather than the isKilled flag, so it can differ from the flag
    /// that HealAndRevivePlayerShip checks.
    /// </summary>
    public static bool IsPlayerShipKilled()
    {
        GameEntity playerShip = Contexts.sharedInstance.game.playerShipEntity;

        return playerShip != null && playerShip.combatAgent.value.health.currValue <= 0;
    }

    public static bool IsPlayerShipAtWarningHealthLevel()
    {
        GameEntity playerShip = Contexts.sharedInstance.game.playerShipEntity;
        float threshold = AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipConfig.
            playerShipHealthWarningLevelThreshold;
        if (playerShip != null)
        {
            CombatAgent agent = playerShip.combatAgent.value;
            // The cast keeps the division in floating point when the health values are integers;
            // for example, 30 of 100 gives 0.3, which passes a threshold of 0.3 because the
            // comparison is <=.
            return (float)agent.health.currValue / agent.health.maxValue <= threshold;
        }

        return false;
    }

    public static bool IsPlayerShipAtMaxHealth()
    {
        GameEntity playerShip = Contexts.sharedInstance.game.playerShipEntity;
        return playerShip != null && playerShip.combatAgent.value.health.valueIsMaxed;
    }

    /// <summary>
    /// Checks player ids from 0 up to the ControllerManager player count; an id with no entity
    /// counts as not aboard, so the ship is empty unless some existing player is flagged isInShip.
    /// </summary>
    public static bool IsPlayerShipEmpty()
    {
        for (int i = 0; i < SingletonMonoBehaviour<ControllerManager>.Instance.playerNum; i++)
        {
            GameEntity player = Contexts.sharedInstance.game.GetEntityWithPlayerId(i);
            if (player != null && player.isInShip)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// True if any entity in the PlayerCharacter group is in combat mode, whether or not it is
    /// aboard the ship.
    /// </summary>
    public static bool IsAnyPlayerInCombat()
    {
        var players = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerCharacter);

        foreach (GameEntity p in players)
        {
            if (p.isInCombatMode) return true;
        }

        return false;
    }

    /// <summary>
    /// Only players referenced by the ship are checked, and null entries in that reference list are
    /// skipped.
    /// </summary>
    public static bool IsPlayerShipInCombat()
    {
        GameEntity playerShip = Contexts.sharedInstance.game.playerShipEntity;
        if (playerShip != null)
        {
            foreach (GameEntity e in playerShip.playerReference.players)
            {
                if (e != null && e.isInCombatMode)
                {
                    return true;
                }
            }
        }

        return false;
    }
    
    public static void ReplenishPlayerShipAmmoClip()
    {
        GameEntity playerShip = Contexts.sharedInstance.game.playerShipEntity;
        if (playerShip != null)
        {
            ReplenishPlayerShipAmmoClip(playerShip);
        }
    }

    /// <summary>
    /// Refills the ammo clip to its max value; does nothing for an entity without gunAmmo. The
    /// entity itself must not be null.
    /// </summary>
    public static void ReplenishPlayerShipAmmoClip(GameEntity shipEntity)
    {
        if (shipEntity.hasGunAmmo)
        {
            shipEntity.gunAmmo.value.currValue = shipEntity.gunAmmo.value.maxValue;
        }
    }

    /// <summary>
    /// Shows the ammo UI with the configured fade and the health UI, then sets the show event flag.
    /// It returns early outside the overworld, but only when a scene controller exists; with no
    /// scene controller the UI is still shown.
    /// </summary>
    public static void ShowAllPlayerShipUI()
    {
        GameEntity playerShip = Contexts.sharedInstance.game.playerShipEntity;
        if (playerShip == null)
        {
            return;
        }

        // Disable all UI displays if not in overworld
        if (Contexts.sharedInstance.world.hasSceneController && !Contexts.sharedInstance.world.sceneController.value.sceneData.isOverworld) 
        {
            return;
        }

        float ammoDuration = AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipConfig.
            shipUIGenericFadeDuration;
        
        GUIEntity gunAmmoUIEntity = Contexts.sharedInstance.gUI.GetEntityWithGunAmmoUI(playerShip);
        if (gunAmmoUIEntity != null) {
            gunAmmoUIEntity.gunAmmoUI.value.Show(ammoDuration);
        }
        
        // healthUIEntity health UI
        Contexts.sharedInstance.gUI.playerShipHealthUI.value.Show();
        Contexts.sharedInstance.gUI.isShowPlayerShipUIEvent = true;
    }

    /// <summary>
    /// Unlike ShowAllPlayerShipUI, this has no overworld check and does not set the show event
    /// flag; both UIs appear briefly and then fade or hide.
    /// </summary>
    public static void ShowAllThenFadePlayerShipUI()
    {
        GameEntity playerShip = Contexts.sharedInstance.game.playerShipEntity;
        if (playerShip == null)
        {
            return;
        }

        float showBriefDuration = AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipConfig.
            shipUIShowBriefDuration;
        float fadeDuration = AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipConfig.
            shipUIGenericFadeDuration;
        
        GUIEntity gunAmmoUIEntity = Contexts.sharedInstance.gUI.GetEntityWithGunAmmoUI(playerShip);
        if (gunAmmoUIEntity != null) {
            gunAmmoUIEntity.gunAmmoUI.value.ShowThenFade(showBriefDuration, fadeDuration);
        }
        
        // healthUIEntity health UI
        Contexts.sharedInstance.gUI.playerShipHealthUI.value.ShowThenHide();
    }

    /// <summary>
    /// The ship counts as being healed only while it is inside the heal region of an entity that
    /// has both Healer and DockRepair, has a combat agent, and is below max health. A full-health
    /// ship inside a region returns false.
    /// </summary>
    public static bool IsPlayerShipBeingHealed()
    {
        var playerShip = Contexts.sharedInstance.game.playerShipEntity;
        if (playerShip != null)
        {
            var healer =
                Contexts.sharedInstance.game.GetGroup(GameMatcher.AllOf(GameMatcher.Healer, GameMatcher.DockRepair));
            foreach (var e in healer)
            {
                if (Contexts.sharedInstance.game.GetEntitiesWithInHealRegion(e).Contains(playerShip) &&
                    playerShip.hasCombatAgent && !playerShip.combatAgent.value.health.valueIsMaxed)
                {
                    return true;
                }
            }
        }

        return false;
    }

    // Ignores range check. Make sure to use this only when player is in safe zone (town, dock)
    public static void ForceHideAllPlayerShipUI()
    {
        // Hides both UIs with no health or healing checks; HideAllPlayerShipUI calls this once its
        // own checks pass.
        GameEntity playerShip = Contexts.sharedInstance.game.playerShipEntity;
        if (playerShip == null)
        {
            return;
        }

        float ammoDuration = AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipConfig.
            shipUIGenericFadeDuration;
        
        GUIEntity gunAmmoUIEntity = Contexts.sharedInstance.gUI.GetEntityWithGunAmmoUI(playerShip);
        if (gunAmmoUIEntity != null) {
            gunAmmoUIEntity.gunAmmoUI.value.Hide(ammoDuration);
        }
        
        // healthUIEntity health UI
        Contexts.sharedInstance.gUI.playerShipHealthUI.value.Hide();
    }

    // Normal hiding of player ship UI
    public static void HideAllPlayerShipUI()
    {
        // The checks run in order: low health keeps the UI up unless the ship is killed or a scene
        // change is pending; being healed keeps it up unless the ship is killed; only when neither
        // applies is the UI force-hidden.
        GameEntity playerShip = Contexts.sharedInstance.game.playerShipEntity;
        if (playerShip == null)
        {
            return;
        }

        // Show UI if player ship is near death unless ship is dead or game is over and quitting to title
        if (IsPlayerShipAtWarningHealthLevel() && !playerShip.isKilled && 
            !Contexts.sharedInstance.framework.hasChangeSceneCommand) 
        {
            return;
        }

        // Show UI if player is in a healing region
        if (IsPlayerShipBeingHealed() && !playerShip.isKilled) 
        {
            return;
        }

        ForceHideAllPlayerShipUI();
    }

    /// <summary>
    /// Stops DOTween and PrimeTween tweens targeting each renderer and leaves the colours as they
    /// are; the dictionary values are not read.
    /// </summary>
    public static void ShutdownCullingFade(Dictionary<SpriteRenderer, float> table)
    {
        foreach (KeyValuePair<SpriteRenderer, float> entry in table)
        {
            entry.Key.DOKill();
            Tween.StopAll(entry.Key);
        }
    }

    /// <summary>
    /// Stops both kinds of tween on each renderer, then writes the stored alpha back while keeping
    /// the RGB channels.
    /// </summary>
    public static void ResetCullingFade(Dictionary<SpriteRenderer, float> table)
    {
        foreach (KeyValuePair<SpriteRenderer, float> entry in table)
        {
            entry.Key.DOKill();
            Tween.StopAll(entry.Key);
            
            Color col = entry.Key.color;
            col.a = entry.Value;
            entry.Key.color = col;
        }
    }

    /// <param name="owner">Object which holds the logic of this tween</param>
    /// <param name="table">Key is the sprite to fade. Value is the current alpha of the sprite</param>
    /// <param name="duration">Time to fade to 0 alpha</param>
    public static void CullingFadeOut(GameObject owner, Dictionary<SpriteRenderer, float> table, float duration,
        Action callback)
    {
        int id = owner.GetInstanceID();
        DOTween.Kill(id);
        
        Sequence fadeSequence = DOTween.Sequence().SetId(id);
        foreach (var entry in table)
        {
            entry.Key.DOKill();
            Tween.StopAll(entry.Key);
            fadeSequence.Join(entry.Key.DOFade(0, duration));
        }

        // Complete callback
        fadeSequence.OnComplete(() =>
        {
            callback?.Invoke();
        });
    }

    /// <param name="owner">Object which holds the logic of this tween</param>
    /// <param name="table">Key is the sprite to fade. Value is the target alpha of the sprite</param>
    /// <param name="duration">Time to fade to target alpha</param>
    public static void CullingFadeIn(GameObject owner, Dictionary<SpriteRenderer, float> table, float duration,
        Action callback)
    {
        int id = owner.GetInstanceID();
        DOTween.Kill(id);
        
        Sequence fadeSequence = DOTween.Sequence().SetId(id);

        foreach (var entry in table)
        {
            entry.Key.DOKill();
            Tween.StopAll(entry.Key);
            Color col = entry.Key.color;
            if (col.a == entry.Value)
            {
                col.a = 0;
                entry.Key.color = col;
            }

            fadeSequence.Join(entry.Key.DOFade(entry.Value, duration));
        }

        // Complete callback
        fadeSequence.OnComplete(() =>
        {
            callback?.Invoke();
        });
    }

    /// <summary>
    /// Looks for an IPoolable on the object or any parent, including inactive ones, and reads that
    /// poolable's root object in the pool status table. A false entry means it is in the dead pool,
    /// so the method returns true; an object with no poolable or no table entry returns false.
    /// </summary>
    public static bool IsGameObjectInDeadPool(GameObject go)
    {
        var poolTable = Contexts.sharedInstance.game.poolStatusTable.value;
        ProjectStar.IPoolable poolable = go.GetComponentInParent<ProjectStar.IPoolable>(true);
        if (poolable != null)
        {
            GameObject poolableGo = poolable.gameObject;
            if (poolTable.ContainsKey(poolableGo))
            {
                return !poolTable[poolableGo];
            }
        }

        return false;
    }

    /// <summary>
    /// Defaults to the entity's own position with no parent, which any unmatched mode returns.
    /// VFXSpawnPoint reads the art prefab without checking that it exists. SpriteMain picks the
    /// front or back sprites from the animator's IsFacingBack float (below 0.5 means front) and
    /// falls back to the default without an art prefab. FiringPoint only sets the position, so its
    /// parent stays null.
    /// </summary>
    public static Vector3 GetSpawnPosition(SpawnSourceVfxEffect config, GameEntity e, out Transform parent)
    {
        Vector3 spawnPosition = e.transform.value.position;
        parent = null;
        switch (config.VFXSpawnPoint)
        {
            case VFXSpawnPosition.ObjectOrigin:
                spawnPosition = e.transform.value.position;
                parent = e.transform.value;
                break;
            case VFXSpawnPosition.VFXSpawnPoint:
                spawnPosition = e.artPrefabReference.value.VFXSpawnPoint.position;
                parent = e.artPrefabReference.value.VFXSpawnPoint;
                break;
            case VFXSpawnPosition.SpriteMain:
                if (e.hasArtPrefabReference)
                {
                    if (e.artPrefabReference.value.animator.GetFloat(AnimatorHash.IsFacingBack) < 0.5f)
                    {
                        spawnPosition = e.artPrefabReference.value.frontFacingSprites.transform.position;
                        parent = e.artPrefabReference.value.frontFacingSprites.transform;
                    }
                    else
                    {
                        spawnPosition = e.artPrefabReference.value.backFacingSprites.transform.position;
                        parent = e.artPrefabReference.value.backFacingSprites.transform;
                    }
                }

                break;
            case VFXSpawnPosition.FiringPoint:
                if (e.artPrefabReference.value != null)
                {
                    spawnPosition = e.artPrefabReference.value.GetFiringPoint();

                }

                break;
        }

        return spawnPosition;
    }

    public static void UpdatePlayerModelSize(GameEntity e)
    {
        if (!e.hasAdvancedStatModifiers)
        {
            return;
        }

       // Scales from the stored original scale rather than the current one, so repeated calls do
       // not compound; a multiplier of 1.2 on (1, 1, 1) always gives 1.2. Entities without stat
       // modifiers keep their current scale.
       e.renderTransform.value.localScale = e.renderTransform.originalScale * 
                                   e.advancedStatModifiers.value.
                                       GetStatAsMultiplier(AdvancedStatType.MODEL_SIZE_PERCENTAGE_ADJUSTMENT);
    }
    
    /// <summary>
    /// Resolves the entity behind the GameObject; objects with no matching entity get a neutral
    /// 1.0.
    /// </summary>
    public static float GetEntitySpeedModifier(GameObject obj)
    {
        GameEntity e;
        if (UnityEntitasHelper.GetSpecificEntity(obj, out e))
        {
            return GetEntitySpeedModifier(e);
        }

        return 1.0f;
    }

    /// <summary>
    /// Multipliers combine by product: overall speed always, attack speed while attacking, and move
    /// speed only while moving on its own with no position tween and a move speed above epsilon.
    /// For example, overall 1.1 times move 1.2 gives 1.32. Entities without stat modifiers get 1.0.
    /// </summary>
    public static float GetEntitySpeedModifier(GameEntity e)
    {
        float speedModifier = 1.0f;
        if (e.hasAdvancedStatModifiers)
        {
            AdvancedStats stats = e.advancedStatModifiers.value;
            speedModifier = stats.GetStatAsMultiplier(AdvancedStatType.OVERALLSPEED_PERCENTAGE_ADJUSTMENT);
            if (e.isAttacking)
            {
                speedModifier *= stats.GetStatAsMultiplier(AdvancedStatType.ATTACKSPEED_PERCENTAGE_ADJUSTMENT);
            }
            if (e.isMoving && !e.hasPositionTween && e.hasMoveSpeed && e.moveSpeed.value > Constants.EPSILON)
            {
                speedModifier *= stats.GetStatAsMultiplier(AdvancedStatType.MOVESPEED_PERCENTAGE_ADJUSTMENT);
            }
        }

        return speedModifier;
    }

    public static void ApplyBuffTintToTarget(GameEntity target, Color color)
    {
        if (!target.hasRendererTinter)
        {
            return;
        }
        // Only SpriteRendererTinter instances receive the tint; other tinter types are left alone.
        // The tint eases in linearly over 0.15 seconds.
        SpriteRendererTinter rendererTinter = target.rendererTinter.value as SpriteRendererTinter;
        if (rendererTinter != null)
        {
            rendererTinter.ApplyTint(color, 0.15f, Ease.Linear);
        }
    }
    
    public static void RemoveBuffTintFromTarget(GameEntity target, Color color)
    {
        if (!target.hasRendererTinter)
        {
            return;
        }
        // Mirrors ApplyBuffTintToTarget, removing the given colour over the same 0.15 seconds with
        // a linear ease.
        SpriteRendererTinter rendererTinter = target.rendererTinter.value as SpriteRendererTinter;
        if (rendererTinter != null)
        {
            rendererTinter.RemoveTint(color, 0.15f, Ease.Linear);
        }
    }

    public static void TeleportPlayersOutOfCameraView()
    {
        // Move out of camera
        var players = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId);
        foreach (GameEntity p in players)
        {
            if (p != null && p.hasTransform && p.transform.value != null)
            {
                // Every entity with a PlayerId and a live transform moves to the
                // GameObjectManager's off-camera position; entities without a transform are
                // skipped.
                p.transform.value.position = ProjectStar.GameObjectManager.Instance.offCameraPos;
            }
        }
    }

    public static void AwardQuestItem(QuestItem questItem, Action callback)
    {
        // The awarded-items container is created on first use, and the item is recorded right
        // away, before the panel is shown or closed.
        if (!Contexts.sharedInstance.game.hasAwardedQuestItems)
        {
            Contexts.sharedInstance.game.ReplaceAwardedQuestItems(new QuestItemContainer());
        }
        Contexts.sharedInstance.game.awardedQuestItems.value.AddToAwardedTable(questItem);
        
        // UI input state is pushed before the panel opens and popped only in the panel's close
        // callback, so the two stay paired only if that callback runs.
        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
        Contexts.sharedInstance.gUI.ShowQuestItemAwardUIPanel(questItem, () =>
            {
                Contexts.sharedInstance.gUI.uIPanelUnderlayMask.mask.disableIntro = false;
                Contexts.sharedInstance.gUI.uIPanelUnderlayMask.mask.disableOutro = false;

                // Save to Save File
                if (questItem.key != null)
                {
                    // The key is written to the current save slot only when the panel closes, and
                    // only if the item carries a key.
                    SaveGameManager.Instance.currSaveSlot.savedKeyData.AddKey(questItem.key);
                }

                // Clear callbacks/closeout operations
                Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop);
                callback?.Invoke();
            }
        );
    }

    /// <summary>
    /// Extension mapping of config elements to ElementalType; LIGHTNING maps to Thunder, and any
    /// value without a case returns None.
    /// </summary>
    public static ElementalType ConvertFromUnitConfig(this Elemental configType)
    {
        ElementalType type = ElementalType.None;
        switch (configType)
        {
            case Elemental.PHYSICAL:
                type = ElementalType.Physical;
                break;
            case Elemental.FIRE:
                type = ElementalType.Fire;
                break;
            case Elemental.ICE:
                type = ElementalType.Ice;
                break;
            case Elemental.ARCANE:
                type = ElementalType.Arcane;
                break;
            case Elemental.LIGHTNING:
                type = ElementalType.Thunder;
                break;
        }

        return type;
    }

    /// <summary>
    /// Tries directions around the vertical axis, starting from +X, in the order 0, 180, 10, -10,
    /// 170 and 190 degrees. The first one with no wall-movement collider within the follow distance
    /// wins, with triggers ignored, and the result is the nudged position plus that direction times
    /// the distance. If every direction is blocked, the fallback is x plus the distance with y set
    /// to 0, whereas a successful pick keeps the input y.
    /// </summary>
    public static Vector3 GetValidSpiritPosition(Vector3 position)
    {
        // Make it in front of position
        position = new Vector3(position.x, position.y, position.z - 0.01f); 
        
        Vector3 newPos = new Vector3(position.x + AddressableSingletonScriptableObject<GameConfig>.Instance.spiritConfig.FollowDistanceFromPlayer, 0 , position.z);
        float[] angles = { 0, 180, 10, -10, 170, 190 };
        foreach (var angle in angles)
        {
            Vector3 rotation = Quaternion.AngleAxis(angle, Vector3.up) * Vector3.right;
            if (!Physics.Raycast(position, rotation, AddressableSingletonScriptableObject<GameConfig>.Instance.spiritConfig.FollowDistanceFromPlayer, Constants.LayerMask.wallMovementBlocks, QueryTriggerInteraction.Ignore))
            {
                newPos = position + (rotation * AddressableSingletonScriptableObject<GameConfig>.Instance.spiritConfig.FollowDistanceFromPlayer);
                break;
            }
        }
        
        return newPos;
    }

    public static void TryReviveAllPlayers()
    {
        // Revive Players
        var players = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId);
        foreach (GameEntity target in players)
        {
            // Event-based revive: only entities flagged isKilled are affected, through
            // TryReviveTarget.
            TryReviveTarget(target);
        }
    }

    public static void TryReviveAllPlayersImmediate()
    {
        // Revive Players
        var players = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId);
        foreach (GameEntity target in players)
        {
            // Immediate revive: each entity whose health is at or below zero is restored on the
            // spot, through TryReviveTargetImmediate.
            TryReviveTargetImmediate(target);
        }
    }
    
    // Extra gold gains are added additively
    public static float GetGlobalGoldMultiplier()
    {
        float finalMultiplier = 1;
        var players = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId);
        foreach (GameEntity player in players)
        {
            if (player.hasAdvancedStatModifiers)
            {
                // The modifier is read as percentage points; for example, two players with +10 and
                // +20 give 1 + 0.1 + 0.2 = 1.3. Players without stat modifiers add nothing.
                finalMultiplier += player.advancedStatModifiers.value.GetModifier(AdvancedStatType.COLLECTED_GOLD_VALUE_PERCENTAGE_ADJUSTMENT) * 0.01f; 
            }
        }

        return finalMultiplier;
    }

    public static int GetInfinityTowerEnemyLevel(int waveNum)
    {
        var config = AddressableSingletonScriptableObject<GameConfig>.Instance.infinityTowerConfig;
        // The float from MathUtility is floored, so a fractional level rounds down, e.g. 7.9
        // becomes 7.
        return Mathf.FloorToInt(MathUtility.GetSteppedSequenceIndex(waveNum, config.baseEnemyLevel,
            1.0f, 1, config.increaseIncrementPerXWaves));
    }
    

    /// <summary>
    /// Acts only on entities flagged isKilled. It creates a revive event and does not itself touch
    /// health or the isKilled flag. It also marks the linked beacon inactive, shuts it down and
    /// drops the reference.
    /// </summary>
    public static void TryReviveTarget(GameEntity target)
    {
        if (target.isKilled)
        {
            // Revive Target
            Contexts.sharedInstance.game.CreateReviveEvent(target);
            
            // Clear entity's revive beacon
            if (target.hasReviveBeaconReference)
            {
                GameEntity reviveBeacon = target.reviveBeaconReference.value;
                reviveBeacon.isInactive = true;
                ReviveBeaconBehaviour rbb = reviveBeacon.transform.value.GetComponent<ReviveBeaconBehaviour>();
                rbb.Shutdown(true);
                target.RemoveReviveBeaconReference();
            }
        }
    }

    /// <summary>
    /// Keys off health at or below zero, not the isKilled flag. It clears the killed and inactive
    /// flags, resets the revive trigger and the dead bool on the animator, and clears the Blocking
    /// bits from the animation flags. It heals to the configured fraction of max health and removes
    /// both the beacon component and any beacon reference.
    /// </summary>
    public static void TryReviveTargetImmediate(GameEntity target)
    {
        if (target.combatAgent.value.health.currValue <= 0)
        {
            target.isKilled = false;
            target.isInactive = false;
            
            // Revive Target Instantly
            target.animator.value.ResetTrigger(AnimatorHash.ReviveTrigger);
            target.animator.value.SetBool(AnimatorHash.IsDead, false);
            target.animationFlags.value &= ~AnimationFlags.Blocking;
            
            // Heal Based on Config
            int healAmount = (int)(AddressableSingletonScriptableObject<GameConfig>.Instance.reviveConfig.autoReviveHealthAmount * 
                                      target.combatAgent.value.health.maxValue);
            healAmount = Mathf.Max(1, healAmount);
            // Account for negative values
            healAmount -= target.combatAgent.value.health.currValue;
            
            target.combatAgent.value.Heal(healAmount);
            
            // Clear entity's revive beacon
            if (target.hasReviveBeacon)
            {
                target.RemoveReviveBeacon();
            }
            if(target.hasReviveBeaconReference)
            {
                GameEntity reviveBeacon = target.reviveBeaconReference.value;
                reviveBeacon.isInactive = true;
                ReviveBeaconBehaviour rbb = reviveBeacon.transform.value.GetComponent<ReviveBeaconBehaviour>();
                rbb.Shutdown(true);
                target.RemoveReviveBeaconReference();
            }
        }
    }

    /// <summary>
    /// Rewrites runtime fields on the shared monster config, so every reader of GameConfig sees the
    /// new grid size. The view distance is first reset to its base. A draw distance above 0.25 then
    /// adds (drawDist - 0.25) * 100 to depth and sides, and scales the view distance by new depth
    /// over base depth. Example: draw 0.75, depth 50, sides 40, view 20 give depth 100, sides 90,
    /// view 40. At 0.25 or below the grid uses the base values.
    /// </summary>
    public static void CalculateNewDepth()
    {
        float drawDist = Contexts.sharedInstance.config.drawDistance.value;
        float actualDepth = AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.actualGridDepth;
        float actualSide = AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.actualGridSides;

        AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.runtimeViewDistance =
            AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.viewDistance;

        if (drawDist > 0.25f)
        {
            drawDist -= 0.25f;
            actualDepth += drawDist * 100;
            actualSide += drawDist * 100;

            AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.runtimeViewDistance =
                actualDepth / AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.actualGridDepth *
                AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.viewDistance;
        }

        AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridDepth = actualDepth;
        AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.gridSides = actualSide;
    }

    /// <summary>
    /// Flattens the virtual camera's position to y = 0 and subtracts the follow offset's z; a
    /// camera at z -10 with offset z -15 gives z 5.
    /// </summary>
    public static Vector3 GetCamPosition() // follow the camera controller
    {
        CameraRootBehaviour camRootBehaviour = Contexts.sharedInstance.view.cameraRoot.value;
        Vector3 camPos = camRootBehaviour.virtualCam.transform.position;
        camPos = new Vector3(camPos.x, 0, camPos.z - camRootBehaviour.transposer.m_FollowOffset.z);

        return camPos;
    }

    public static int GetNewGamePlusLevel()
    {
        return GetNewGamePlusLevel(SaveGameManager.Instance.currSaveSlot);
    }
    
    /// <summary>
    /// A null save counts as NG+ level 0.
    /// </summary>
    public static int GetNewGamePlusLevel(SaveGameData saveData)
    {
        if (saveData == null)
        {
            return 0;
        }

        return saveData.newGamePlusLevel;
    }

    /// <summary>
    /// Only slots flagged as NG+ saves count; with none the result is 0.
    /// </summary>
    public static int GetHighestNewGamePlusLevel()
    {
        int highest = 0;
        foreach (var savedata in SaveGameManager.Instance.saveSlots)
        {
            if (savedata.isNewGamePlusSave && savedata.newGamePlusLevel > highest)
            {
                highest = savedata.newGamePlusLevel;
            }
        }

        return highest;
    }

    // Criteria for whether or not NG+ mode should be unlocked
    // Only use this for menu/UI display 
    public static bool IsNewGamePlusUnlocked()
    {
        // Quick Check
        if (SaveGameManager.Instance.saveSettings.highestNewGamePlusSplashLevelShown > 0)
        {
            return true;
        }
        // Long Check
        foreach (var savedata in SaveGameManager.Instance.saveSlots)
        {
            if (savedata.isNewGamePlusSave || savedata.canConvertToNewGamePlus)
            {
                return true;
            }
        }

        return false;
    }

    public static bool AnyCanConvertToNewGamePlusSaveSlots()
    {
        // Long Check
        foreach (var savedata in SaveGameManager.Instance.saveSlots)
        {
            if (savedata.canConvertToNewGamePlus)
            {
                return true;
            }
        }

        return false;
    }

    public static bool IsNewGamePlus()
    {
        return IsNewGamePlus(SaveGameManager.Instance.currSaveSlot);
    }

    /// <summary>
    /// A null save counts as not NG+.
    /// </summary>
    public static bool IsNewGamePlus(SaveGameData saveData)
    {
        if (saveData == null)
        {
            return false;
        }

        return saveData.isNewGamePlusSave;
    }

    /// <summary>
    /// Uses the save's own level without a null check; the parameterless overloads return an empty
    /// string when the manager or the data is missing.
    /// </summary>
    public static string GetNGPlusLevelSuffix(SaveGameData saveData)
    {
        return NGPlusLevelSuffixHelper(saveData.newGamePlusLevel);
    }
    
    public static string GetNGPlusLevelSuffix()
    {
        SaveGameData saveData = SaveGameManager.Instance?.currSaveSlot;
        if (saveData == null) 
        {
            return "";
        }
        return GetNGPlusLevelSuffix(saveData);
    }
    
    public static string GetNGPlusUnlockedPopupSuffix()
    {
        SaveSettingsData saveSettings = SaveGameManager.Instance?.saveSettings;
        if (saveSettings == null)
        {
            return "";
        }
        return NGPlusLevelSuffixHelper(saveSettings.highestNewGamePlusSplashLevelShown);
    }
    
    /// <summary>
    /// The saveSettings check is only a presence guard; the level itself comes from the highest NG+
    /// slot.
    /// </summary>
    public static string GetNGPlusHighestLevelSuffix()
    {
        if (SaveGameManager.Instance?.saveSettings == null)
        {
            return "";
        }
        return NGPlusLevelSuffixHelper(GetHighestNewGamePlusLevel());
    }
    
    /// <summary>
    /// Levels of 1 or below give an empty string, so 1 shows nothing and 3 shows "3".
    /// </summary>
    static string NGPlusLevelSuffixHelper(int level)
    {
        if (level > 1)
        {
            return level.ToString();
        }
        return "";
    }

    /// <summary>
    /// Uses the level after the current one: NG+ level 2 with an increment of 5 gives 15, while
    /// GetPlayerBonusLevelCap gives 10 for the same save.
    /// </summary>
    public static int GetNextNewGamePlusPlayerBonusLevelCap()
    {
        return (GetNewGamePlusLevel() + 1) * AddressableSingletonScriptableObject<GameConfig>.Instance.newGamePlusConfig.PlayerNGPlusLevelCapIncrement;
    }

    // =========================== MEWGAME ============================
    // All MewGame exclusive logic should go here
    public static bool IsMewGameUnlocked()
    {
        // Same criteria as IsNewGamePlusUnlocked.
        return IsNewGamePlusUnlocked();
    }

    public static bool IsMewGame()
    {
        return IsMewGame(SaveGameManager.Instance.currSaveSlot);
    }
    /// <summary>
    /// Any flag other than None makes the save a MewGame; saveData is not null-checked.
    /// </summary>
    public static bool IsMewGame(SaveGameData saveData)
    {
        return saveData.mewGameFlags != MewGameFlags.None;
    }

    public static int MewGameGetNineLivesRemaining()
    {
        return MewGameGetNineLivesRemaining(SaveGameManager.Instance.currSaveSlot);
    }
    /// <summary>
    /// Without the nine-lives flag, the configured starting count is returned instead of the stored
    /// remaining lives.
    /// </summary>
    public static int MewGameGetNineLivesRemaining(SaveGameData saveData)
    {
        if (!saveData.HasNineLivesFlag)
        {
            return AddressableSingletonScriptableObject<GameConfig>.Instance.mewGameSettings.initialLifeCount;
        }
        return saveData.NineLivesLivesRemaining;
    }

    public static bool MewGameCanGiveReward(SaveGameData saveData)
    {
        // True only for a MewGame save whose reward has not yet been given; MewGameHasGivenReward
        // is its counterpart.
        return saveData.IsMewGame && !saveData.givenMewGameReward;
    }

    public static bool MewGameHasGivenReward(SaveGameData saveData)
    {
        return saveData.IsMewGame && saveData.givenMewGameReward;
    }
    
    public static float MewGameGetExperienceMultiplier()
    {
        return MewGameGetExperienceMultiplier(SaveGameManager.Instance.currSaveSlot);
    }
    /// <summary>
    /// The flag check goes through HasMewGameFlag, which reads the current save slot's flags.
    /// </summary>
    public static float MewGameGetExperienceMultiplier(SaveGameData saveData)
    {
        if (!HasMewGameFlag(MewGameFlags.LevelOne))
        {
            return 1.0f;
        }
        return AddressableSingletonScriptableObject<GameConfig>.Instance.mewGameSettings.levelOneExpFactor;
    }

    public static float MewGameGetUpgradeMultiplier()
    {
        return MewGameGetUpgradeMultiplier(SaveGameManager.Instance.currSaveSlot);
    }
    
    /// <summary>
    /// Same pattern as the experience multiplier: 1.0 unless the LevelOne flag is set, with the
    /// flag read through HasMewGameFlag.
    /// </summary>
    public static float MewGameGetUpgradeMultiplier(SaveGameData saveData)
    {
        if (!HasMewGameFlag(MewGameFlags.LevelOne))
        {
            return 1.0f;
        }
        return AddressableSingletonScriptableObject<GameConfig>.Instance.mewGameSettings.levelOneReduceUpgradeCost;
    }

    public static MewGameFlags GetMewGameFlags()
    {
        return GetMewGameFlags(SaveGameManager.Instance.currSaveSlot);
    }

    public static MewGameFlags GetMewGameFlags(SaveGameData saveData)
    {
        return saveData.mewGameFlags;
    }
    
    public static bool HasMewGameFlag(MewGameFlags flag)
    {
        // Enum.HasFlag requires every bit of the argument to be set, and passing None always
        // yields true.
        return GetMewGameFlags().HasFlag(flag);
    }

    public static void MewGameNineLivesDeductLives()
    {
        MewGameNineLivesDeductLives(SaveGameManager.Instance.currSaveSlot);
    }
    /// <summary>
    /// Lowers the count on the in-memory save and in both its main save file and its autosave file.
    /// </summary>
    public static void MewGameNineLivesDeductLives(SaveGameData saveData)
    {
        // Deduct lives on both saveslot and save file
        saveData.NineLivesLivesRemaining--;
        SaveGameExtensions.DeductNineLivesRemaining(saveData.SavePath);
        SaveGameExtensions.DeductNineLivesRemaining(saveData.autoSavePath);
    }

    /// <summary>
    /// The reward is chosen by the full flag combination of the finished save. It is applied to a
    /// separate file, loaded fresh from savePathToAward, then written back there; if loading
    /// returns null, nothing is written.
    /// </summary>
    public static void MewGameAwardEquipmentRewards(SaveGameData mewGameData, string savePathToAward)
    {
        MewGameRewardData rewardData = AddressableSingletonScriptableObject<MewGameConfig>.Instance.GetMewGameReward(mewGameData.mewGameFlags);
        MewGameAwardEquipmentReward(rewardData, savePathToAward);
    }
    
    static void MewGameAwardEquipmentReward(ProjectStar.Data.EquipmentItemData itemData, int itemLevel, string savePathToAward)
    {
        SaveGameData sd = SaveGameManager.LoadFromFile(savePathToAward);
        if (sd == null)
        {
            return;
        }
        SaveGameDataAwardEquipmentHelper(sd, itemData, itemLevel);
        sd.SaveToFile(savePathToAward);
    }

    static void MewGameAwardEquipmentReward(MewGameRewardData rewardData, string savePathToAward)
    {
        // All reward items are applied to one loaded copy and saved once at the end.
        SaveGameData sd = SaveGameManager.LoadFromFile(savePathToAward);
        if (sd == null)
        {
            return;
        }
        foreach (var equipment in rewardData.GetEquipmentItemDataList())
        {
            SaveGameDataAwardEquipmentHelper(sd, equipment, rewardData.rewardLevel);
        }
        sd.SaveToFile(savePathToAward);
    }

    /// <summary>
    /// ORs the flags of every MewGame slot that has given its reward into the completed set.
    /// Settings are saved only if some slot brought bits that were not all present. Example:
    /// completed A and a slot with A|B mark a change, and completed becomes A|B.
    /// </summary>
    public static void UpdateCompletedMewGameModifiers()
    {
        SaveSettingsData settingsData = SaveGameManager.Instance.saveSettings;
        bool changed = false;
        foreach (var sd in SaveGameManager.Instance.saveSlots)
        {
            if (sd.IsMewGame && sd.givenMewGameReward)
            {
                // If flag not found, flag as changed
                if (!settingsData.completedMewGameModifiers.HasFlag(sd.mewGameFlags))
                {
                    changed = true;
                }
                settingsData.completedMewGameModifiers |= sd.mewGameFlags;
            }
        }

        if (changed)
        {
            settingsData.SaveSettings();
        }
    }
    
    // ================================================================
    #region MewGameHelpers
    static void SaveGameDataAwardEquipmentHelper(SaveGameData saveData, ProjectStar.Data.EquipmentItemData equip, int itemLevel)
    {
        Dictionary<string, int> data = saveData.savedEquipmentData.equipmentSaveData;
        // Attempt grant level to save data
        if (!data.TryGetValue(equip.Guid, out int currentLevel))
        {
            // Does not exist. Set to original level:
            data[equip.Guid] = itemLevel;
        }
        else
        {
            // Does exist. Use helper to increase value or decrease
            int newLevel = EquipmentHelper.CalculateNewItemLevel(currentLevel, itemLevel);
            // Clamp after run
            newLevel = Mathf.Clamp(newLevel, newLevel, AddressableSingletonScriptableObject<GameConfig>.Instance.
                development.EquipmentMaxLevelHardCap);
            data[equip.Guid] = (newLevel);
        }
    }
    #endregion
    #region NewGamePlus Additive Helpers
    // ==== These methods help calculate NGPlus additive values only ========
    public static int GetEnemyBonusLevels()
    {
        // Each NG+ bonus is the current NG+ level times its config increment, so the base game at
        // level 0 gives 0, and level 2 with an increment of 3 gives 6.
        return GetNewGamePlusLevel() * AddressableSingletonScriptableObject<GameConfig>.Instance.newGamePlusConfig.EnemyNGPlusLevelIncrement;
    }

    public static int GetPlayerBonusLevelCap()
    {
        return GetNewGamePlusLevel() * AddressableSingletonScriptableObject<GameConfig>.Instance.newGamePlusConfig.PlayerNGPlusLevelCapIncrement;
    }
    
    public static int GetEquipmentBonusLevelCap()
    {
        return GetNewGamePlusLevel() * AddressableSingletonScriptableObject<GameConfig>.Instance.newGamePlusConfig.EquipmentNGPlusLevelCapIncrement;
    }

    public static int GetRewardBonusLevels()
    {
        return GetNewGamePlusLevel() * AddressableSingletonScriptableObject<GameConfig>.Instance.newGamePlusConfig.RewardNGPlusLevelIncrement;
    }
    #endregion

    #region Game Over Flag Checks
    /// <summary>
    /// Game over when no PlayerCharacter entity lacks Killed, which also holds when there are no
    /// player characters at all, or when a game-over event exists. This is separate from the
    /// framework isGameOver flag that GetTimeScale reads.
    /// </summary>
    public static bool IsGameOver()
    {
        // If there is no more alive player, game over
        if (Contexts.sharedInstance.game.GetGroup(GameMatcher.AllOf(GameMatcher.PlayerCharacter).NoneOf(GameMatcher.Killed)).count == 0)
        {
            return true;
        }
        
        if (Contexts.sharedInstance.game.hasGameOverEvent)
        {
            return true;
        }

        return false;
    }
    #endregion
}
