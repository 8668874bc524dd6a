using Gardaro;
using Gardaro.Framework.FileSystem;
using Sigtrap.Relays;
using System.Collections.Generic;
using UnityEngine;
using Gardaro.ProjectStar;

/// <summary>
/// Holds the manual save slots, the auto-saves keyed by slot index, settings and key binds, and
/// tracks the current slot.
/// </summary>
public class SaveGameManager : SingletonMonoBehaviour<SaveGameManager> {
    private SaveGameData _currSaveSlot;
    public SaveGameData currSaveSlot {
        get => _currSaveSlot;
        set {
            _currSaveSlot = value;
            // Assigning null updates the field without notifying listeners.
            if (_currSaveSlot != null) {
                onCurrSaveSlotChangedEvent.Dispatch(_currSaveSlot);
            }
        }
    }

    public List<SaveGameData> saveSlots = new List<SaveGameData>();
    public AutoSaveGameDataContainer autoSaves = new AutoSaveGameDataContainer();
    public SaveSettingsData saveSettings { get; set; }
    public SaveGameSettingsControllerMapData saveKeybindsSettings { get; set; }

    public Relay<SaveGameData> onCurrSaveSlotChangedEvent = new Relay<SaveGameData>();

    public void Initialize() {
        var filesystem = Contexts.sharedInstance.framework.fileSystem.value;
        // Fills exactly numSaveFiles slots, in index order, so saveSlots[i] always belongs to slot
        // i; missing or unreadable files become empty SaveGameData.
        for (int i = 0; i < Constants.numSaveFiles; ++i) {
            var path = Constants.Paths.saveFilePath[i];
            if (filesystem.SavePathExists(path)) {
                // File is found, load the save game data from said path.
                if (LoadFromFile(path, i) != null) {
                    // Loads the file a second time instead of reusing the first result.
                    saveSlots.Add(LoadFromFile(path, i));
                }
                else {
                    // Save couldn't be loaded, create an empty save game data to fill save slot.
                    saveSlots.Add(new SaveGameData(path, i));
                }
            }
            else {
                // Path wasn't found, create an empty save game data to fill save slot.
                saveSlots.Add(new SaveGameData(path, i));
            }
        }

        saveSettings = new SaveSettingsData(Constants.Paths.saveSettingsFilePath);
        saveKeybindsSettings = new SaveGameSettingsControllerMapData(Constants.Paths.keyBindsFilePath);
        saveSettings.LoadSettings();
        saveKeybindsSettings.LoadSettings();
        // The saved draw distance is the config value the systems read from their Initialize on; the options panel keeps it after.
        Contexts.sharedInstance.config.ReplaceDrawDistance(saveSettings.drawDistance);

        // Runs after saveSlots is filled, since auto-save slots are counted from saveSlots.Count.
        ReloadAutoSaves();

        if (AddressableSingletonScriptableObject<GameConfig>.Instance.development.useDebugSaveSlotIndex) {
            // The debug index is not range checked.
            currSaveSlot = saveSlots[AddressableSingletonScriptableObject<GameConfig>.Instance.development.currentSaveSlotIndex];
        }
        else {
            // Prioritizes which save was last edited (normal save slots only), not which one is considered "most recent" by the game.
            SaveGameData mostRecentSave = saveSlots[0];
            for (int i = 0; i < saveSlots.Count; ++i) {
                var save = saveSlots[i];
                if (save.lastSavedTime > mostRecentSave.lastSavedTime) {
                    mostRecentSave = save;
                }
                // Auto-saves also count, but treat them as just normal save games
                if (autoSaves.saveSlots.TryGetValue(i, out var autoSave) && autoSave.lastSavedTime > mostRecentSave.lastSavedTime) {
                    mostRecentSave = autoSave;
                    mostRecentSave.mostRecentSavedType = SaveGameType.AUTO_SAVE;
                }
            }
            currSaveSlot = mostRecentSave;
        }

        // Applies the selected save's difficulty and gender at startup.
        Contexts.sharedInstance.game.ModifyGameDifficulty(currSaveSlot.savedDifficulty);
        Contexts.sharedInstance.game.ReplaceOverrideCharacterGender(0, currSaveSlot.savedGender);
    }

    /// <summary>
    /// Gathers data from save slots and auto-saves to create profiles that are displayed in save/load menus
    /// </summary>
    /// <returns></returns>
    public List<SaveGameProfile> GetSaveProfiles() {
        // One profile per manual slot; autoSave is null when that slot has none.
        List<SaveGameProfile> profiles = new List<SaveGameProfile>(Constants.numSaveFiles);

        foreach(SaveGameData normalSave in saveSlots) {
            autoSaves.saveSlots.TryGetValue(normalSave.saveSlotIndex, out var autoSave);
            profiles.Add(new SaveGameProfile(normalSave, autoSave));
        }
        return profiles;
    }

    public void ReloadAutoSaves() {
        var filesystem = Contexts.sharedInstance.framework.fileSystem.value;
        // Cleared first so slots whose auto-save vanished or fails to load end up with no entry.
        autoSaves.saveSlots.Clear();

        // minLastTime is computed but not read anywhere in this method.
        long minLastTime = long.MaxValue;
        for (int i = 0; i < saveSlots.Count; ++i) {
            var path = Constants.Paths.GetAutoSavePath(i);
            if (filesystem.SavePathExists(path)) {
                var autoSave = LoadFromFile(path, i);
                if (autoSave != null) {
                    autoSaves.saveSlots[i] = autoSave;
                    if (autoSave.lastSavedTime < minLastTime) {
                        minLastTime = autoSave.lastSavedTime;
                    }
                }
            }
        }
    }

    public void ReloadAllSavesFromFile() {
        var paths = Constants.Paths.saveFilePath;
        // Indexes saveSlots by path index, so Initialize must already have filled every slot.
        for (int index = 0; index < paths.Length; ++index) {
            var path = paths[index];
            var save = LoadFromFile(path, index);
            if (save == null) {
                save = new SaveGameData(path, index);
            }
            this.saveSlots[index] = save;
        }

        ReloadAutoSaves();
    }

    /// <summary>
    /// Reloads the current save slot from its most recent save path (normal save or auto-save) and keeps its most recent save type.
    /// </summary>
    public bool ReloadCurrentSaveFromMostRecentFile() {
        // Uses the most recent path, which may be the auto-save, rather than the manual save path.
        var prevSavePath = currSaveSlot?.mostRecentSavePath;

        SaveGameType mostRecentSaveType = currSaveSlot == null ? SaveGameType.MANUAL_SAVE : currSaveSlot.mostRecentSavedType;
        var saveData = LoadFromFile(prevSavePath);

        if (saveData == null) {
            return false;
        }

        // The loaded file does not carry the slot index, so it is copied from the current slot.
        saveData.saveSlotIndex = currSaveSlot.saveSlotIndex;

        // Special case: Keep this save in-game if user does a new game file on slot that already exists.
        if (currSaveSlot.isNewSave && !currSaveSlot.isNewGamePlusSave && !currSaveSlot.IsMewGame) {
            return false;
        }

        // This replaces only currSaveSlot; saveSlots is left unchanged.
        currSaveSlot = saveData;

        currSaveSlot.mostRecentSavedType = mostRecentSaveType;
        return true;
    }

    /// <summary>
    /// Reloads the current save slot from its file (i.e. reloads the save game itself)
    /// </summary>
    public bool ReloadCurrentSaveFromFile() {
        // Unlike the most-recent reload, this also writes the result into saveSlots at the same
        // index.
        var saveData = LoadFromFile(currSaveSlot?.SavePath);

        if (saveData == null) {
            return false;
        }

        currSaveSlot = saveSlots[currSaveSlot.saveSlotIndex] = saveData;
        return true;
    }

    public bool ReloadAndSyncSaveFromFile(int index) {
        var path = Constants.Paths.saveFilePath[index];
        var saveData = LoadFromFile(path, index);
        if (saveData == null) {
            // A missing or corrupt file resets the slot to an empty save rather than keeping stale
            // data.
            saveSlots[index] = new SaveGameData(path, index);
            return false;
        }

        saveSlots[index] = saveData;
        return true;
    }

    public bool ReloadAndSyncAutoSaveFromFile(int index) {
        var path = Constants.Paths.GetAutoSavePath(index);
        var saveData = LoadFromFile(path, index);
        if (saveData == null) {
            // A failed auto-save load still leaves an empty entry, so TryGetValue succeeds for
            // this index afterwards.
            autoSaves.saveSlots[index] = new SaveGameData(path, index);
            return false;
        }

        autoSaves.saveSlots[index] = saveData;
        return true;
    }

    /// <summary>
    /// Returns whether or not there exists at least one save file.
    /// </summary>
    public static bool IsAnySaveExisting() {
        // Checks only manual save paths; auto-saves are ignored.
        var filesystem = Contexts.sharedInstance.framework.fileSystem.value;
        for (int i = 0; i < Constants.numSaveFiles; ++i) {
            var path = Constants.Paths.saveFilePath[i];
            if (filesystem.SavePathExists(path)) {
                return true;
            }
        }
        return false;
    }

    public static SaveGameData LoadFromFile(string path, int newSaveSlotIndex) {
        var saveData = LoadFromFile(path);
        if (saveData != null) {
            saveData.saveSlotIndex = newSaveSlotIndex;
        }
        return saveData;
    }

    /// <summary>
    /// Can load from a given path that may be main or backup save. If successful, this function will
    /// return the loaded save data. If no save is found, or save is corrupted, it will return null.
    /// </summary>
    public static SaveGameData LoadFromFile(string path) {
        Debug.Log($"Load called for path {path}");
        IFileSystem filesystem;

        // Edge case if playing in editor, this would give filesystem == null
        if (Application.isPlaying) {
            filesystem = Contexts.sharedInstance.framework.fileSystem.value;
        } else {
            filesystem = FileSystemHelper.GetFileSystem();
        }

        // A missing main file with a present backup reports true and sets saveNeedsToBeRecovered.
        if (!filesystem.SavePathExists(path, out var saveNeedsToBeRecovered)) {
            return null;
        }

        if (saveNeedsToBeRecovered) {
            Debug.Log($"Main save for path {path} not found but backup is found. Attempting to load from backup...");
            // Restores the backup over the main path before deserializing, so the main file is
            // rewritten on disk.
            if (!filesystem.CopyFile<SaveGameData>(path + ".bak", path)) {
                Debug.Log($"Copying from backup failed. Save file not loaded.");

                return null;
            }
        }

        var loaded =  filesystem.Deserialize<SaveGameData>(path);

        if (loaded != null) {
            loaded.UpdateInfoIfIsDemo();
        }

        return loaded;
    }

    public void ReloadPreviousSaveFromFile(List<Vector3> spawnLocations, out SceneData sceneInfo) {
        sceneInfo = null;

        // On failure the slot is replaced with a fresh save at the same path and index, kept in
        // both currSaveSlot and saveSlots.
        if (!ReloadCurrentSaveFromMostRecentFile()) {
            // This scenario can occur when you start a new game from an existing save slot, so just create a new save game
            currSaveSlot = new SaveGameData(currSaveSlot.SavePath, currSaveSlot.saveSlotIndex);
            saveSlots[currSaveSlot.saveSlotIndex] = currSaveSlot;
        }

        sceneInfo = AddressableSingletonScriptableObject<SceneDatabase>.Instance.GetEntry(currSaveSlot.savedScene);

        // No save stone means no spawn positions are added.
        if (string.IsNullOrEmpty(currSaveSlot.lastSaveStoneId)) {
            return;
        }

        if (AddressableSingletonScriptableObject<SaveStoneDatabase>.Instance.TryGetValue(currSaveSlot.lastSaveStoneId, out var saveStoneData) && spawnLocations != null) {
            // Spawn positions are added in order: player 1, player 2, single player.
            spawnLocations.Add(saveStoneData.p1SpawnPos);
            spawnLocations.Add(saveStoneData.p2SpawnPos);
            spawnLocations.Add(saveStoneData.singlePlayerSpawnPos);
        }
    }

    /// <summary>
    /// Removes the main and auto-save files with their backups; in-memory slots are not changed.
    /// </summary>
    public void DeleteSaveFromDisk(int index) {
        var filesystem = Contexts.sharedInstance.framework.fileSystem.value;
        filesystem.Delete(Constants.Paths.saveFilePath[index]);
        filesystem.Delete($"{Constants.Paths.saveFilePath[index]}.bak");
        filesystem.Delete(Constants.Paths.GetAutoSavePath(index));
        filesystem.Delete($"{Constants.Paths.GetAutoSavePath(index)}.bak");
    }

    public void DeleteSaveSettingsFromDisk() {
        saveSettings.DeleteSavedSettings();
    }
}
