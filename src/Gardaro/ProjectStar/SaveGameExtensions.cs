/*
 * Moves game progress between the live entity contexts and SaveGameData slots. The AutoSave
 * overloads take a save stone, spawn point, portal or raw GUID and stamp the current slot's
 * location through an Update overload. Only then do they hand the slot index to the auto-save
 * container, so what it receives reflects fresh state. Each location Update ends in UpdateInfo,
 * which rebuilds the slot's quest, spell, equipment, blueprint and difficulty data from
 * Contexts.sharedInstance. Other helpers migrate demo saves, convert saves for NG+ or a new game,
 * and probe the file system for save files and their ".bak" backups.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Gardaro.Framework.FileSystem;

namespace Gardaro.ProjectStar
{
    public static class SaveGameExtensions
    {
        public static void SaveShipPositions(this SaveGameData saveSlot)
        {
            GameObject playerShip;
            // Only saves when the lookup succeeds and the ship is active in the hierarchy;
            // otherwise the previously stored position and rotation stay.
            if (AddressableSingletonScriptableObject<RuntimeLookupTable>.Instance.TryGet(RuntimeLookupTable.Constants.playerShip, out playerShip) == true && playerShip != null && playerShip.activeInHierarchy == true)
            {
                SingletonMonoBehaviour<SaveGameManager>.Instance.currSaveSlot.saveGameShipPosition = playerShip.transform.position;

                // Keeps only yaw: euler (10, 90, 5) is stored as (0, 90, 0), so the ship comes
                // back upright.
                Vector3 rotation = playerShip.transform.rotation.eulerAngles;
                rotation.x = 0;
                rotation.z = 0;
                SingletonMonoBehaviour<SaveGameManager>.Instance.currSaveSlot.saveGameShipRotation = rotation;
            }
        }

        /// <summary>
        /// Update runs first so the slot already holds the stone's location and UpdateInfo's
        /// snapshot when AutoSaveNoUpdate receives the slot index.
        /// </summary>
        public static void AutoSave(this AutoSaveGameDataContainer container, SaveStoneBehaviour saveStone, bool deliberateAutosave = false)
        {
            SaveGameData currSaveFile = SingletonMonoBehaviour<SaveGameManager>.Instance.currSaveSlot;
            currSaveFile.Update(saveStone);
            container.AutoSaveNoUpdate(currSaveFile.saveSlotIndex, deliberateAutosave);
        }

        /// <summary>
        /// Same sequence as the save-stone overload, with the spawn point's saveZoneId recorded as
        /// the location id.
        /// </summary>
        public static void AutoSave(this AutoSaveGameDataContainer container, SaveSpawnPointBehaviour autoSaveZone, bool deliberateAutosave = false)
        {
            SaveGameData currSaveFile = SingletonMonoBehaviour<SaveGameManager>.Instance.currSaveSlot;
            currSaveFile.Update(autoSaveZone);
            container.AutoSaveNoUpdate(currSaveFile.saveSlotIndex, deliberateAutosave);
        }

        /// <summary>
        /// Same sequence, with the portal's Guid recorded as lastSaveStoneId.
        /// </summary>
        public static void AutoSave(this AutoSaveGameDataContainer container, InstancePortalBehaviour portal, bool deliberateAutosave = false)
        {
            SaveGameData currSaveFile = SingletonMonoBehaviour<SaveGameManager>.Instance.currSaveSlot;
            currSaveFile.Update(portal);
            container.AutoSaveNoUpdate(currSaveFile.saveSlotIndex, deliberateAutosave);
        }

        /// <summary>
        /// Same sequence for a location given directly as a GUID and scene name; a null guid keeps
        /// the slot's previous location but still refreshes everything else.
        /// </summary>
        public static void AutoSave(this AutoSaveGameDataContainer container, string guid, string sceneName, bool deliberateAutosave = false)
        {
            Debug.Log("Auto saving");
            SaveGameData currSaveFile = SingletonMonoBehaviour<SaveGameManager>.Instance.currSaveSlot;
            currSaveFile.Update(guid, sceneName);
            container.AutoSaveNoUpdate(currSaveFile.saveSlotIndex, deliberateAutosave);
        }

        /// <summary>
        /// Unlike the other overloads, a null entity returns without running UpdateInfo, so nothing
        /// in the slot changes.
        /// </summary>
        public static void Update(this SaveGameData saveSlot, GameEntity saveStoneEntity)
        {
            if (saveStoneEntity != null)
            {
                saveSlot.Update(saveStoneEntity.saveStone.value);
            }
        }

        /// <summary>
        /// A null stone keeps lastSaveStoneId and savedScene as they were but still snapshots
        /// everything else via UpdateInfo.
        /// </summary>
        public static void Update(this SaveGameData saveSlot, SaveStoneBehaviour saveStone)
        {
            if (saveStone != null)
            {
                saveSlot.lastSaveStoneId = saveStone.stoneId;
                saveSlot.savedScene = saveStone.gameObject.scene.name;
            }

            UpdateInfo(saveSlot);
        }

        /// <summary>
        /// Portals store their Guid in the same lastSaveStoneId field that save stones and spawn
        /// zones use.
        /// </summary>
        public static void Update(this SaveGameData saveSlot, InstancePortalBehaviour portal)
        {
            if (portal != null)
            {
                saveSlot.lastSaveStoneId = portal.portal.Guid;
                saveSlot.savedScene = portal.gameObject.scene.name;
            }

            UpdateInfo(saveSlot);
        }

        public static void Update(this SaveGameData saveSlot, SaveSpawnPointBehaviour autoSaveZone)
        {
            if (autoSaveZone != null)
            {
                saveSlot.lastSaveStoneId = autoSaveZone.saveZoneId;
                saveSlot.savedScene = autoSaveZone.gameObject.scene.name;
            }

            UpdateInfo(saveSlot);
        }

        /// <summary>
        /// Whenever guid is non-null, sceneName is stored exactly as given, even when it is null.
        /// </summary>
        public static void Update(this SaveGameData saveSlot, string guid, string sceneName)
        {
            if (guid != null)
            {
                saveSlot.lastSaveStoneId = guid;
                saveSlot.savedScene = sceneName;
            }

            UpdateInfo(saveSlot);
        }

        /// <summary>
        /// Demo mode takes precedence, so a demo build set to Preview game mode still returns the
        /// demo overworld.
        /// </summary>
        public static string GetDefaultSceneName()
        {
            bool demoMode = AddressableSingletonScriptableObject<GameConfig>.Instance.build.demoMode;
            if (demoMode)
                return Constants.DemoOverworldSceneName;

            bool previewMode = AddressableSingletonScriptableObject<GameConfig>.Instance.build.gameMode == BuildSettingsConfig.GameMode.Preview;
            if (previewMode)
                return Constants.PreviewOverworldSceneName;
            
            return Constants.MainOverworldSceneName;
        }
        
        /// <summary>
        /// Returns the text before the first '-': "a-b-c" gives "a", and an id with no '-' gives an
        /// empty string.
        /// </summary>
        public static string GetStoneIdWithoutScene(this string fullId)
        {
            int indexOf = fullId.IndexOf('-');
            if (indexOf >= 0)
            {
                return fullId.Substring(0, indexOf);
            }
            return "";
        }

        /// <summary>
        /// Returns the text after the first '-': "a-b-c" gives "b-c", while "a-" and an id with no
        /// '-' both give an empty string.
        /// </summary>
        public static string GetStoneSceneId(this string fullId)
        {
            int indexOf = fullId.IndexOf('-');
            if (indexOf >= 0)
            {
                return fullId.Substring(indexOf + 1);
            }
            return "";
        }

        /// <summary>
        /// Migrates a save made in a demo build into full-game form. It only acts in play mode, in
        /// a non-demo build, and on a slot flagged demoSave. It clears that flag, so the migration
        /// runs once per save.
        /// </summary>
        public static void UpdateInfoIfIsDemo(this SaveGameData saveSlot)
        {
            if (Application.isPlaying == false) return;
            bool isDemo = AddressableSingletonScriptableObject<GameConfig>.Instance.build.demoMode;
            if (isDemo == true)
                return;
            if (saveSlot.demoSave == false)
                return;

            // Must set to false BEFORE adjusting field values
            saveSlot.demoSave = false;

            // Demo and preview overworld scenes both map to the main overworld; any other scene is
            // kept.
            if (saveSlot.savedScene == Constants.DemoOverworldSceneName || saveSlot.savedScene == Constants.PreviewOverworldSceneName)
            {
                saveSlot.savedScene = Constants.MainOverworldSceneName;
            }

            // Stone ids listed in the mapping table are swapped for their main-game counterparts;
            // unlisted ids are left as they are.
            if (saveSlot.lastSaveStoneId != null && AddressableSingletonScriptableObject<DemoSaveStoneMappingDatabase>.Instance.table.ContainsKey(saveSlot.lastSaveStoneId))
            {
                saveSlot.lastSaveStoneId = AddressableSingletonScriptableObject<DemoSaveStoneMappingDatabase>.Instance.table[saveSlot.lastSaveStoneId];
            }

            // Loops over a copy so the Remove and Add calls below can change clearedSpawnerData
            // during the loop.
            var copyOfSpawnerData = saveSlot.clearedSpawnerData.GetCopyOfInternalList();
            foreach (string spawnerName in copyOfSpawnerData)
            {
                // check if the spawner's scene id is a demo or preview scene id, if so change it to the main scene id and adjust the cleared spawner data
                string sceneId = GetStoneSceneId(spawnerName);
                if (sceneId == AddressableSingletonScriptableObject<DemoSaveStoneMappingDatabase>.Instance.demoOverworldSceneId || sceneId == AddressableSingletonScriptableObject<DemoSaveStoneMappingDatabase>.Instance.previewOverworldSceneId)
                {
                    // Rebuilds the key with the main scene id: "spawnerX-<demo id>" becomes
                    // "spawnerX-<main id>".
                    string newSpawnerName = GetStoneIdWithoutScene(spawnerName);
                    newSpawnerName += "-";
                    newSpawnerName += AddressableSingletonScriptableObject<DemoSaveStoneMappingDatabase>.Instance.mainOverworldSceneId;

                    // Remove old key
                    saveSlot.clearedSpawnerData.Remove(spawnerName);

                    // Add the new key
                    saveSlot.clearedSpawnerData.Add(newSpawnerName);
                }
            }
        }

        /// <summary>
        /// Snapshots live state into the slot. Most collections are cleared or replaced and then
        /// refilled rather than merged, so anything no longer unlocked or equipped drops out of the
        /// save.
        /// </summary>
        static void UpdateInfo(SaveGameData saveSlot)
        {
            saveSlot.savedLevel = Contexts.sharedInstance.gameState.level.value;

            saveSlot.SaveShipPositions();

            QuestItemContainer awardedQuestItemContainer = Contexts.sharedInstance.game.awardedQuestItems.value;
            // Fresh lists on every call; the container's awarded and used items are stored
            // separately, as GUIDs.
            saveSlot.savedGameQuestItemData.awardedQuestItemData = new List<string>();
            saveSlot.savedGameQuestItemData.usedQuestItemData = new List<string>();

            foreach (QuestItem item in awardedQuestItemContainer.GetAwardedQuestItems())
            {
                saveSlot.savedGameQuestItemData.awardedQuestItemData.Add(item.Guid);
            }

            foreach (QuestItem item in awardedQuestItemContainer.GetUsedQuestItems())
            {
                saveSlot.savedGameQuestItemData.usedQuestItemData.Add(item.Guid);
            }

            // Reset once, outside the player loop, so every player's active weapon collects in the
            // same map, keyed by playerId.
            saveSlot.savedEquipmentData.playersActiveWeaponSaveData = new Dictionary<int, string>();

            saveSlot.savedGameSpellData.spellSaveData.Clear();
            foreach (Spell unlockedSpell in Contexts.sharedInstance.game.unlockedSpellTable.value)
            {
                saveSlot.savedGameSpellData.spellSaveData.Add(unlockedSpell.spellConfig.Guid, unlockedSpell.level);
            }

            saveSlot.saveGameShipSpellData.shipSpellSaveData.Clear();
            foreach (ShipSpell unlockedShipSpell in Contexts.sharedInstance.game.unlockedShipSpellTable.value)
            {
                saveSlot.saveGameShipSpellData.shipSpellSaveData.Add(unlockedShipSpell.spellConfig.Guid, unlockedShipSpell.level);
            }

            // Per-player tables are indexed by playerId and must already hold an entry for each
            // player entity present.
            foreach (var entity in Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerCharacter))
            {
                var savedSpells = saveSlot.savedGameSpellData.equippedSpellData[entity.playerId.value];
                var savedSpellMap = saveSlot.savedGameSpellData.equippedSpellDataInputMap[entity.playerId.value];
                var savedEquipments = saveSlot.savedEquipmentData.equippedEquipmentData[entity.playerId.value];
                var savedWeaponMap = saveSlot.savedEquipmentData.playersActiveWeaponSaveData;

                //clear all of them first
                savedSpells.Clear();
                savedEquipments.Clear();
                savedSpellMap.Clear();

                //save em all
                foreach (Equipment item in entity.equippedItems.value.GetEquipmentList())
                {
                    savedEquipments.Add(item.itemData.Guid);
                }
                // Trinkets are appended after equipment in the same list, so the saved order is
                // equipment first, then trinkets.
                foreach (Equipment item in entity.equippedItems.value.GetTrinketList())
                {
                    savedEquipments.Add(item.itemData.Guid);
                }
                // savedSpells and savedSpellMap grow in step, so index i of the map holds the
                // input action of spell i.
                foreach (SpellBase item in entity.equippedSpells.value.GetEquippedSpells())
                {
                    savedSpells.Add(item.spellConfig.Guid);
                    savedSpellMap.Add(entity.equippedSpells.value.GetSpellInputActionID(item));
                }

                Equipment active;
                // A player with no active weapon gets no key; a second entity with the same
                // playerId would make Dictionary.Add throw.
                if (entity.equippedItems.value.GetActiveWeapon(out active))
                {
                    savedWeaponMap.Add(entity.playerId.value, active.itemData.Guid);
                }

                //save magic mirror data
                saveSlot.savedGameMagicMirrorEquipmentData.PopulatePlayerMagicMirrorEquippedSaveData(
                    entity.playerId.value,
                    entity.magicMirrorEquippedItems.value.GetContent()
                );
            }

            // Keyed by blueprint GUID; a duplicate GUID in the unlocked collection would make
            // Dictionary.Add throw.
            var savedBlueprintLevelData = saveSlot.savedGameShipBlueprintLevelData.unlockedShipBlueprintLevelData;
            savedBlueprintLevelData.Clear();
            foreach (ShipBlueprint unlocked in Contexts.sharedInstance.game.unlockedShipBlueprints.value.GetCollection())
            {
                savedBlueprintLevelData.Add(unlocked.itemData.Guid, unlocked.level);
            }

            var savedBlueprintData = saveSlot.savedGameShipBlueprintLevelData.equippedShipBlueprintData;
            savedBlueprintData.Clear();
            foreach (ShipBlueprint equipped in Contexts.sharedInstance.game.equippedShipBlueprints.value.GetCollection())
            {
                savedBlueprintData.Add(equipped.itemData.Guid);
            }

            // Created when null so the Clear and Add calls below have a list to work on.
            if (saveSlot.saveGameShipSpellData.equippedShipSpellSaveData == null)
            {
                saveSlot.saveGameShipSpellData.equippedShipSpellSaveData = new List<string>();
            }

            var blueprintSpells = saveSlot.saveGameShipSpellData.equippedShipSpellSaveData;
            blueprintSpells.Clear();
            foreach (SpellBase equippedBlueprintSpell in Contexts.sharedInstance.game.equippedPlayerShipSpells.value.GetEquippedSpells())
            {
                blueprintSpells.Add(equippedBlueprintSpell.spellConfig.Guid);
            }

            //save map explored data
            MapHelper.CopyMapExploredDataToSavedFile();

            // Without a difficulty component, the slot keeps its previously saved difficulty.
            if (Contexts.sharedInstance.game.hasGameDifficulty)
            {
                saveSlot.savedDifficulty = Contexts.sharedInstance.game.gameDifficulty.value;
            }

            // Any snapshot clears both new-save flags, including the isNewSaveNewGamePlus flag
            // that ConvertToNewGamePlus raises.
            saveSlot.isNewSave = false;
            saveSlot.isNewSaveNewGamePlus = false;
        }

        /// <summary>
        /// Resets world progress to the default start: position, quests, spawners, keys, posters,
        /// chests, puzzles and location. Spells, equipment and blueprints are left untouched. It
        /// requires canConvertToNewGamePlus and lowers it again, so a second call only logs a
        /// warning.
        /// </summary>
        public static void ConvertToNewGamePlus(this SaveGameData save)
        {
            if (!save.canConvertToNewGamePlus)
            {
                Debug.LogWarning("Save file not converted to NG+, the flag has not been raised.");
                return;
            }
            save.saveGameShipPosition = Constants.ShipDefaultPosition;
            save.saveGameShipRotation = Constants.ShipDefaultRotation;
            save.savedGameQuestItemData.awardedQuestItemData.Clear();
            save.savedGameQuestItemData.usedQuestItemData.Clear();
            save.savedQuestData.questStates.Clear();
            save.clearedSpawnerData.Clear();
            save.savedKeyData.ClearAll();
            save.savedWantedPosterData.Clear();
            save.savedChestData.Clear();
            save.savedGameCompletedPuzzleAnswerData.completedPuzzleAnswerData.Clear();
            save.savedScene = Constants.MainOverworldSceneName;
            // The start location is the configured default game-start portal, in the main
            // overworld.
            save.lastSaveStoneId = AddressableSingletonScriptableObject<GameConfig>.Instance.scenePortalConfig.defaultGameStartPortal.Guid;

            // Only add to max NGPlus if we haven't exceeded it
            if (save.newGamePlusLevel < Constants.MAX_NGPLUS_LEVEL)
            {
                save.newGamePlusLevel++;
            }
            // isNewSaveNewGamePlus then stays true until UpdateInfo next runs on this slot.
            save.canConvertToNewGamePlus = false;
            save.isNewSaveNewGamePlus = true;
        }

        /// <summary>
        /// Leaves save itself unmodified. It builds a blank SaveGameData for the same path and slot
        /// index, sets the flags, and writes it both to that path and to the old save's
        /// autoSavePath, so both files then hold the new game.
        /// </summary>
        public static void ConvertToMewGame(this SaveGameData save, MewGameFlags flags)
        {
            SaveGameData newGameSave = new SaveGameData(save.SavePath, save.saveSlotIndex);
            newGameSave.mewGameFlags = flags;
            newGameSave.SaveToFile();
            newGameSave.SaveToFile(save.autoSavePath, true);
        }

        /// <summary>
        /// Converts the save at the given path to new game plus
        /// </summary>
        public static void ConvertToNewGamePlus(string savePath)
        {
            // When loading yields null, nothing is converted or written.
            SaveGameData save = SaveGameManager.LoadFromFile(savePath);
            if (save == null)
            {
                return;
            }
            ConvertToNewGamePlus(save);
            // The file is written even when the conversion was refused because the flag was not
            // raised.
            save.SaveToFile(savePath, true);
        }

        /// <summary>
        /// Loads the save at savePath, permits NG+ conversion on it, writes it back, then flags the
        /// game as just completed.
        /// </summary>
        public static void AllowNewGamePlusConversion(this string savePath)
        {
            SaveGameData save = SaveGameManager.LoadFromFile(savePath);
            Debug.Log($"Converting save path {savePath} to allow for NG+ conversion, saveData is {save}");
            if (save == null)
            {
                return;
            }
            if (save != null)
            {
                save.canConvertToNewGamePlus = true;
            }

            // Set max NG+ level reached = this save's NG+ level + 1 (because we're about to finish this NG+ game)
            // But only if this NG+ level has never been reached before
            // This is to ensure we don't constantly popup the NG+ unlock splash screen
            SaveSettingsData settings = SingletonMonoBehaviour<SaveGameManager>.Instance.saveSettings;
            // Example: a save at NG+ 2 with highestNewGamePlusSplashLevelShown at 2 raises it to
            // 3, resets shownNewGamePlusUnlockedSplash and saves settings; with it already at 3,
            // nothing changes.
            if (save != null && save.newGamePlusLevel >= SingletonMonoBehaviour<SaveGameManager>.Instance.saveSettings.highestNewGamePlusSplashLevelShown)
            {
                SingletonMonoBehaviour<SaveGameManager>.Instance.saveSettings.highestNewGamePlusSplashLevelShown = save.newGamePlusLevel+1;
                settings.shownNewGamePlusUnlockedSplash = 0;
                settings.SaveSettings();
            }
            save.SaveToFile(savePath);
            // Only reached when the file loaded, since a null load returns earlier.
            Contexts.sharedInstance.gameState.isGameJustCompleted = true;
        }

        
        public static void DeductNineLivesRemaining(string savePath)
        {
            SaveGameData save = SaveGameManager.LoadFromFile(savePath);
            Debug.Log("Deducting Nine Lives' saved value in path " + savePath + ".");
            if (save == null)
            {
                return;
            }
            // Decrements by one and writes back; a null load leaves the file alone.
            save.NineLivesLivesRemaining--;
            save.SaveToFile(savePath);
        }

        /// <summary>
        /// Convenience form that discards whether only the backup exists.
        /// </summary>
        public static bool SavePathExists(this IFileSystem fs, string savePath)
        {
            bool isOption2 = false;
            return SavePathExists(fs, savePath, out isOption2);
        }

        /// <summary>
        /// Checks the primary path, then path + ".bak". With only "slot.sav.bak" present, it
        /// returns true and sets onlyBackupExists; a null or empty path returns false.
        /// </summary>
        public static bool SavePathExists(this IFileSystem fs, string savePath, out bool onlyBackupExists)
        {
            onlyBackupExists = false;
            if (string.IsNullOrEmpty(savePath))
                return false;

            if (fs.Exists(savePath))
                return true;

            string backupPath = savePath + ".bak";
            if (fs.Exists(backupPath))
            {
                onlyBackupExists = true;
                return true;
            }

            return false;
        }

        /// <summary>
        /// True only if none of these exist: the settings file, any slot's save or auto-save file,
        /// or any of their ".bak" copies. It returns at the first file found.
        /// </summary>
        public static bool SavePathIsTotallyEmpty()
        {
            IFileSystem fs = Contexts.sharedInstance.framework.fileSystem.value;

            // Check save settings files
            if (fs.Exists(Constants.Paths.saveSettingsFilePath))
                return false;
            if (fs.Exists(Constants.Paths.saveSettingsFilePath + ".bak"))
                return false;

            // Check save game files and their backups
            for (int i = 0; i < Constants.numSaveFiles; i++)
            {
                string filePath = Constants.Paths.saveFilePath[i];
                
                if (fs.Exists(filePath))
                    return false;

                if (fs.Exists(filePath + ".bak"))
                    return false;

                // Also check auto save file and its backup
                string autoSavePath = Constants.Paths.GetAutoSavePath(i);
                if (fs.Exists(autoSavePath))
                    return false;

                if (fs.Exists(autoSavePath + ".bak"))
                    return false;
            }

            return true;
        }
    }
}
