/*
 * Recomputes player max mana and levels players up from the experience gauge held in the
 * GameStateContext. Every LevelUp overload funnels into the one with an out newLevel. That method
 * sets the level, refreshes each player's combat stats, health and mana, and updates the ship. It
 * plays feedback unless silent, then rewrites the gauge with the leftover experience. The current
 * save slot from SaveGameManager supplies mana crystals and receives the level achievement.
 * GetInteractor prefers the objective interactor and falls back to the player entity from the
 * runtime lookup table.
 */
using Entitas;
using UnityEngine;

public static class GameStateHelper
{
    public static void UpdatePlayersMaxMana(IGroup<GameEntity> players)
    {
        foreach (GameEntity p in players)
        {
            UpdatePlayerMaxMana(p);
        }
    }
    
    public static void UpdatePlayerMaxMana(GameEntity playerEntity)
    {
        // Without a loaded save slot the crystal count is unknown, so mana is left untouched.
        if (Gardaro.SingletonMonoBehaviour<SaveGameManager>.Instance.currSaveSlot == null) return;

        // Max mana is the base from config plus one ManaPerManaCrystal per saved crystal; for
        // example, a base of 100 with three crystals at 10 each gives 130. The PurreMagic flag
        // then adds one more crystal's worth, and the result is clamped to MAX_MANA_CAP.
        int newMaxMana = AddressableSingletonScriptableObject<GameConfig>.Instance.player.maxMana +
                         Gardaro.SingletonMonoBehaviour<SaveGameManager>.Instance.currSaveSlot
                             .savedAcquiredManaCrystals * Constants.ManaPerManaCrystal;

        if (GameplayHelper.HasMewGameFlag(MewGameFlags.PurreMagic))
        {
            newMaxMana += Constants.ManaPerManaCrystal;
        }

        if (newMaxMana > Constants.MAX_MANA_CAP)
        {
            newMaxMana = Constants.MAX_MANA_CAP;
        }

        if (playerEntity.hasMana)
        {
            // Both current and max mana are set, so the player is refilled as well as raised;
            // entities without a mana component are skipped.
            playerEntity.mana.value.currValue = playerEntity.mana.value.maxValue = newMaxMana;
        }
    }

    public static void OnExpChanged(GameStateContext context, IGroup<GameEntity> players)
    {
        // Passing -1 as the target makes LevelUp derive the new level from the accumulated
        // experience.
        if (context.experience.value.valueIsMaxed)
            LevelUp(context, players, -1, false);
    }

    public static void LevelUpMultiple(GameStateContext context, IGroup<GameEntity> players, int timesToLevelUp, bool silent = false)
    {
        LevelUpMultiple(context, players, timesToLevelUp, out int newLevel, silent);
    }

    public static void LevelUpMultiple(GameStateContext context, IGroup<GameEntity> players, int timesToLevelUp, out int newLevel, bool silent = false)
    {
        // The target is the current level plus the count. If that sum is zero or less, LevelUp
        // ignores it and falls back to the experience-driven path.
        newLevel = context.level.value + timesToLevelUp;
        LevelUp(context, players, newLevel, silent);
    }
    
    public static void LevelUp(GameStateContext context, IGroup<GameEntity> players, int setLevelTo = -1, bool silent = false, int specificPlayerID = -1, bool autoHealPlayerShip = true)
    {
        LevelUp(context, players, out int newLevel, setLevelTo, silent, specificPlayerID, autoHealPlayerShip);
    }

    public static void LevelUp(GameStateContext context, IGroup<GameEntity> players, out int newLevel, int setLevelTo = -1, bool silent = false, int specificPlayerID = -1, bool autoHealPlayerShip = true)
    {
        ValueGauge gauge = context.experience.value;
        int remainingExp = gauge.currValue;
        int oldPlayerLevel = context.level.value;
        // A positive setLevelTo sets the level directly, skipping both the experience subtraction
        // and the level-cap clamp. The whole current experience is then kept as leftover.
        if (setLevelTo > 0)
        {
            context.level.value = setLevelTo;
        }
        else
        {
            // The loop always levels up at least once. Example: at level 3 with 250 experience,
            // and table entries of 100 for level 3, 120 for level 4 and 200 for level 5, it
            // subtracts 100 (level 4), then 120 (level 5), and stops with 30 because 30 < 200.
            do
            {
                remainingExp -= AddressableSingletonScriptableObject<ExpTable>.Instance.GetEntry(context.level.value);
                context.level.value++;
            } while (remainingExp >= AddressableSingletonScriptableObject<ExpTable>.Instance.GetEntry(context.level.value));

            // The cap is applied after the loop, so experience spent on levels past the cap is
            // still consumed.
            if (context.level.value > AddressableSingletonScriptableObject<GameConfig>.Instance.player.levelCap)
            {
                context.level.value = AddressableSingletonScriptableObject<GameConfig>.Instance.player.levelCap;
            }
        }

        if (!silent)
        {
            bool isMaxLevel = GameplayHelper.IsPlayerAtMaxLevel();
            Contexts.sharedInstance.gUI.expBarUI.value.ShowLevelUp(oldPlayerLevel, context.level.value, isMaxLevel);

            if (!isMaxLevel)
                UIContextExtensions.ShowAllPlayersWorldUILevelUpSplashPanel(Contexts.sharedInstance.gUI);
        }

        // A negative leftover, which occurs when the first forced loop pass costs more than the
        // gauge held, is floored to zero before it is written back.
        if (remainingExp < 0) remainingExp = 0;

        newLevel = context.level.value;

        // Effectively refresh all player status
        // we loop combat agents here ourselves instead of making the skill do 
        // the combat agent grabbing internally because skills works with any
        // entity that has combat agent not just player. This way if we make
        // this system so it can level up for AI or by box entities, that can
        // be done

        // Same apply for player mana and refresh cooldowns
        // The current skill model is each entity controls themselves what to do
        // (start cast, etc) and skills and cooldown timer are intertwined
        // with combat agent so we just work with combat agents here and let
        // everything else take care of itself
        foreach (GameEntity p in players)
        {
            // With a specificPlayerID only the matching player is refreshed; entities lacking a
            // playerId component are not filtered out by this check.
            if (specificPlayerID >= 0 && p.hasPlayerId && p.playerId.value != specificPlayerID) continue;

            CombatAgent combatAgent = p.combatAgent.value;
            CombatHelper.UpdatePlayerCombatAgentStats(
                p, newLevel);

            // Only agents that are still alive are healed to full, so a player at zero health
            // stays down.
            if (combatAgent.health.currValue > 0)
                combatAgent.health.currValue = combatAgent.health.maxValue;

            p.mana.value.currValue = p.mana.value.maxValue;

            if (!silent)
            {
                var ThirdPersonLogicHasVFXTrigger = p.transform.value.position;
                if (AddressableSingletonScriptableObject<GameConfig>.Instance.player.playerLevelUpTintEffect != null)
                {
                    AddressableSingletonScriptableObject<GameConfig>.Instance.player.playerLevelUpTintEffect
                        .CastTint(p);
                }

                // A player sitting in a ship also tints the referenced ship entity.
                if (p.isInShip && p.hasShipReference)
                {
                    AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipLevelUpTintEffect.CastTint(
                        p.shipReference.entity);

                    ThirdPersonLogicHasVFXTrigger += Vector3.back * 0.75f;
                }

                if (AddressableSingletonScriptableObject<GameConfig>.Instance.player.playerLevelUpVfx != null)
                    AddressableSingletonScriptableObject<GameConfig>.Instance.player.playerLevelUpVfx.Spawn(p.transform.value.position, p, VFXSpawnPosition.ObjectOrigin);
                
                GunReloadHandler.ForceReload(p);
            }
        }

        // Ship stats are rescaled to the new level and its ammo refilled only when
        // autoHealPlayerShip is set and a player ship entity exists.
        if (autoHealPlayerShip && Contexts.sharedInstance.game.playerShipEntity != null)
        {
            CombatHelper.UpdateShipCombatAgentStats(Contexts.sharedInstance.game.playerShipEntity, newLevel);
            GameplayHelper.ReplenishPlayerShipAmmoClip(); // Also refresh ammo count
        }

        // Play level up VFX
        if (AddressableSingletonScriptableObject<GameConfig>.Instance.player.playerLevelUpCameraShakeEffect != null && !silent)
        {
            CameraShakeConfig config =
                AddressableSingletonScriptableObject<GameConfig>.Instance.player.playerLevelUpCameraShakeEffect;
            config.ShakeCamera();

            // A shake config whose vibration is None falls back to the LevelUp vibration preset.
            VibrationPresetReferences vibration =
                config.inputVibration == VibrationPresetReferences.None
                    ? VibrationPresetReferences.LevelUp
                    : config.inputVibration;
            Contexts.sharedInstance.input.SetVibrationToAll(vibration, ProjectStar.Haptics.Motor.BothMotor);
        }

        // The gauge now measures progress toward the next level: max becomes that level's table
        // entry and current becomes the leftover. In the example above, that gives max 200 and
        // current 30.
        gauge.maxValue = AddressableSingletonScriptableObject<ExpTable>.Instance.GetEntry(newLevel);
        gauge.currValue = remainingExp;

        // Play level up sfx
        if (!silent)
            Contexts.sharedInstance.audio.PlaySound(AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.levelUp, Vector3.zero);

        // The attained level is written to the save slot's achievement tracker only when a slot is
        // loaded.
        if (Gardaro.SingletonMonoBehaviour<SaveGameManager>.Instance.currSaveSlot != null)
            Gardaro.SingletonMonoBehaviour<SaveGameManager>.Instance.currSaveSlot.achievementTracker[AchievementCondition.ATTAIN_LEVEL] = context.level.value;

        // Once the game is over, the ship is not healed or revived even if autoHealPlayerShip is
        // set.
        if (!Contexts.sharedInstance.framework.isGameOver)
        {
            if (autoHealPlayerShip)
            {
                GameplayHelper.HealAndRevivePlayerShip();
            }
        }
    }
    
    // Please do not over use
    public static GameEntity GetInteractor()
    {
        // An objective interactor takes priority over the player entity.
        if (Contexts.sharedInstance.game.hasObjectiveInteractor)
        {
            return Contexts.sharedInstance.game.objectiveInteractor.value;
        }
        
        return UnityEntitasHelper.GetSpecificEntity<GameEntity>(AddressableSingletonScriptableObject<RuntimeLookupTable>.Instance.Get(RuntimeLookupTable.Constants.player));
    }
}
