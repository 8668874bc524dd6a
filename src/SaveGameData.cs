/*
 * Root serializable state of one save slot: currencies, progress, ship pose, Mew Game and New Game
 * Plus flags, timestamps, and one sub-container per feature such as quests, equipment, chests and
 * cleared spawners. The manual and auto save paths are both derived from saveSlotIndex. After a
 * load, OnDeserialized replaces missing sub-containers and defaults, stamps creation data on old
 * saves and raises saveDataVersion to globalSaveDataVersion. SaveToFile stamps times and writes
 * the whole object through the framework file system, or through a helper-provided one when the
 * context has none.
 */
using System;
using System.Runtime.Serialization;
using Gardaro.Framework.FileSystem;
using UnityEngine;
using Gardaro.ProjectStar;

[Serializable]
public class SaveGameData {

	/// <summary>
	/// Current format version; OnDeserialized compares a loaded file's saveDataVersion against it
	/// to decide which upgrade steps to run.
	/// </summary>
	public static int globalSaveDataVersion = 2;

	/// <summary>
	/// New objects start at the current version; a loaded file keeps its stored number until
	/// OnDeserialized raises it.
	/// </summary>
	public int saveDataVersion = SaveGameData.globalSaveDataVersion;

	public bool IsMewGame => mewGameFlags != MewGameFlags.None;

	public bool HasNineLivesFlag => mewGameFlags.HasFlag(MewGameFlags.NineLives);

	public string SavePath => Constants.Paths.GetSavePath(saveSlotIndex);

	public string autoSavePath => Constants.Paths.GetAutoSavePath(saveSlotIndex);

	/// <summary>
	/// Picks the auto save path only when this object's last save was an autosave; because
	/// OnDeserialized sets the type to manual, a freshly loaded object points at the manual save
	/// path.
	/// </summary>
	public string mostRecentSavePath => mostRecentSavedType == SaveGameType.AUTO_SAVE ? autoSavePath : SavePath;

	public UnityEngine.Vector3[] savedMapExploredData;
	public UnityEngine.Vector3 saveGameShipPosition;

	public UnityEngine.Vector3 saveGameShipRotation;

	public ValueGauge savedGold = new ValueGauge(0, Constants.MAX_GOLD_AMOUNT);

	public ValueGauge savedExp = new ValueGauge(0, int.MaxValue);

	public ValueGauge savedCrystal = new ValueGauge(0, Constants.MAX_CRYSTAL_AMOUNT);

	public float savedGameProgression = 0;
    
    public MewGameFlags mewGameFlags;
    public bool givenMewGameReward = false;

    /// <summary>
    /// Marked NonSerialized; after a load its value comes from OnDeserialized, which sets it to
    /// manual. SaveToFile also sets it to manual, and AutoSaveNoUpdate sets it to auto right after
    /// writing.
    /// </summary>
    [NonSerialized]
    public SaveGameType mostRecentSavedType;

	public SaveGameQuestData savedQuestData = new SaveGameQuestData();
	public SaveGameEquipmentData savedEquipmentData = new SaveGameEquipmentData();
	public SaveGameMagicMirrorEquipmentData savedGameMagicMirrorEquipmentData = new SaveGameMagicMirrorEquipmentData();
	public SaveGameSpellData savedGameSpellData = new SaveGameSpellData();
	public SaveGameQuestItemData savedGameQuestItemData = new SaveGameQuestItemData();
	public SaveGameShipBlueprintData savedGameShipBlueprintData = new SaveGameShipBlueprintData();
	public SaveGameShipBlueprintLevelData savedGameShipBlueprintLevelData = new SaveGameShipBlueprintLevelData();
	public SaveGameCompletedPuzzleAnswerData savedGameCompletedPuzzleAnswerData = new SaveGameCompletedPuzzleAnswerData();
	public SaveGameCompletedPuzzleAnswerData otherData = new SaveGameCompletedPuzzleAnswerData();
	public SaveGameShipSpellData saveGameShipSpellData = new SaveGameShipSpellData();
	public AchievementConditionTracker achievementTracker = new AchievementConditionTracker();

	public SaveGameClearedSpawnerData clearedSpawnerData = new SaveGameClearedSpawnerData();

	public SaveGameKeyData savedKeyData = new SaveGameKeyData();

	public SaveGameChestID savedChestData = new SaveGameChestID();

	public SaveGameTavernWantedPosterData savedWantedPosterData = new SaveGameTavernWantedPosterData();

	public string savedScene;
	public string lastSaveStoneId;
	public string lastUsedPortalId;

	public int savedLevel;

	public int savedAcquiredManaCrystals;

	public int infinityTowerHighestFloorReached;

	public int infinityTowerHighestFloorReachedPreviously;

	public long lastInfinityRunTime;

	public GameOverOverrideFlags lastInfinityRunFlags;

	/// <summary>
	/// This initializer reads the GameConfig singleton, so creating a SaveGameData needs that
	/// config to be available.
	/// </summary>
	public int NineLivesLivesRemaining = AddressableSingletonScriptableObject<GameConfig>.Instance.mewGameSettings.initialLifeCount;
	public int saveSlotIndex;

	public SaveGameDifficulty savedDifficulty = SaveGameDifficulty.NORMAL;

	public CharacterGender savedGender = CharacterGender.FEMALE;

	/// <summary>
	/// Holds DateTime.Now ticks, which are 100 ns units of local time; 0 means never saved.
	/// </summary>
	public long lastSavedTime = 0;

	public bool isNewSave = true;

	public bool isNewSaveNewGamePlus = false;

	public bool timeOfCreationIsAccurate = false;

    public long saveCreatedTime = 0;

    public string saveCreatedVersion;

    public bool canConvertToNewGamePlus = false;

    public int newGamePlusLevel = 0;
	/// <summary>
	/// True for any New Game Plus level of 1 or more.
	/// </summary>
	public bool isNewGamePlusSave => newGamePlusLevel > 0;

	public bool demoSave = false;

    /// <summary>
    /// Base of the constructor chain: the path overload adds the default scene and the demo flag,
    /// the next sets the slot index, and the last replaces the currency gauges.
    /// </summary>
    public SaveGameData()
	{
        // We can technically assign this later.
        savedLevel = 1;
	    isNewSave = true;
	}

	public SaveGameData(string path) : this()
	{
		// We can technically assign this later.
		savedScene = SaveGameExtensions.GetDefaultSceneName();
		demoSave = AddressableSingletonScriptableObject<GameConfig>.Instance.build.demoMode;
	    
	}

	public SaveGameData(string path, int saveSlotIndex) : this(path) {
		this.saveSlotIndex = saveSlotIndex;
	}

	/// <summary>
	/// Stores the caller's gauge instances rather than copies of their values.
	/// </summary>
	public SaveGameData(string path, int saveSlotIndex, ValueGauge gold, ValueGauge exp, ValueGauge crystal) : this(path, saveSlotIndex) {
		savedGold = gold;
		savedExp = exp;
		savedCrystal = crystal;
	}

	[OnDeserialized]
	public void OnDeserialized(StreamingContext context = new StreamingContext()) {
		mostRecentSavedType = SaveGameType.MANUAL_SAVE;

		//Null fallback for PA
		if (savedGameCompletedPuzzleAnswerData == null) {
			savedGameCompletedPuzzleAnswerData = new SaveGameCompletedPuzzleAnswerData();
		}
		
		if(savedWantedPosterData == null) {
			savedWantedPosterData = new SaveGameTavernWantedPosterData();
		}

		if (savedCrystal == null) {
			savedCrystal = new ValueGauge(0, Constants.MAX_CRYSTAL_AMOUNT);
		}
	    if (achievementTracker == null)
	    {
	        achievementTracker = new AchievementConditionTracker();
	    }

	    // A zero position is treated as never set and replaced with the default, so a ship saved
	    // exactly at the origin is moved as well.
	    if (saveGameShipPosition == UnityEngine.Vector3.zero) {
		    saveGameShipPosition = Constants.ShipDefaultPosition;
	    }

		//Ship Blueprint fallback.
		if(savedGameShipBlueprintData==null)
			savedGameShipBlueprintData = new SaveGameShipBlueprintData();
	    
		if(savedGameShipBlueprintLevelData==null)
			savedGameShipBlueprintLevelData = new SaveGameShipBlueprintLevelData();

		//Somehow some legacy saves have a null value for this. This tracks equipment that the player has swapped on a specific mirror, with them
		// spawning at the start of a level.
		if (savedGameMagicMirrorEquipmentData == null) {
			savedGameMagicMirrorEquipmentData = new SaveGameMagicMirrorEquipmentData();
		}

		if (string.IsNullOrEmpty(saveCreatedVersion)) {
			// Manually enter this
			saveCreatedVersion = "Before 0.0.9";
		}

		// A missing creation time is filled with the load time; unlike in SaveToFile,
		// timeOfCreationIsAccurate is left as loaded.
		if (saveCreatedTime==0) {
			saveCreatedTime = System.DateTime.Now.Ticks;
		}
        
	    
		// Example: a file with saveDataVersion 1 gets NineLivesLivesRemaining reset to the
		// configured initial count, and the next check then raises its version to 2.
		if (saveDataVersion < 2) {
		    //Mew Game DLC - Adding this fallback as we previously did not track life count.
		    NineLivesLivesRemaining = AddressableSingletonScriptableObject<GameConfig>.Instance.mewGameSettings.initialLifeCount;
		}
        
		// The version is only ever raised; a file with a number above globalSaveDataVersion keeps
		// it.
		if (saveDataVersion < SaveGameData.globalSaveDataVersion) {
			saveDataVersion = SaveGameData.globalSaveDataVersion;
		}
	}

	public void SaveToFile(string path, bool updateSavedTime = true) {

		Debug.Log("Save called for path " + path);
		// The save notice appears before the path check, so it is shown even when the path is
		// rejected.
		if (Contexts.sharedInstance.gUI.hasSaveNotifierHUD) {
			Contexts.sharedInstance.gUI.saveNotifierHUD.value.ShowPrompt(3f);
		}
		if (string.IsNullOrWhiteSpace(path))
		{
			Debug.LogWarning("Path is not valid!");
			return;
		}

		// After this the written file holds equal tower floor values; they differ in memory only
		// for progress made since the last save.
		infinityTowerHighestFloorReachedPreviously = infinityTowerHighestFloorReached;

		// Only a never-stamped object reaches this, and it marks the time as accurate; loaded
		// saves already got a time from OnDeserialized and skip it.
		if (saveCreatedTime==0) {
			timeOfCreationIsAccurate = true;
			saveCreatedTime = System.DateTime.Now.Ticks;
			saveCreatedVersion = Application.version;
		}

		try
		{
			IFileSystem fs;
			// The null-conditional checks let saving fall back to the helper file system when the
			// shared context or its file system is absent.
			if (Contexts.sharedInstance?.framework?.hasFileSystem==true) {
				fs = Contexts.sharedInstance.framework.fileSystem.value;
			}
			else {
				fs = FileSystemHelper.GetFileSystem();
			}
			// Passing false keeps the previous lastSavedTime; otherwise it is updated just before
			// the write.
			if (updateSavedTime) {
				lastSavedTime = System.DateTime.Now.Ticks;
			}
			fs.Serialize(path, this);
		}
		catch (Exception e)
		{
			// Errors are logged and not rethrown, so callers cannot tell whether the write
			// succeeded.
			Debug.LogError(string.Format("Error saving with filesystem - {0}",e));
		}

		// Set to manual even after a failed write; AutoSaveNoUpdate overrides it to auto after
		// calling this.
		mostRecentSavedType = SaveGameType.MANUAL_SAVE;
	}

	public void SaveToFile() {
		SaveToFile(SavePath); 
	}

	public SaveStoneData GetPlayerSaveStoneSpawnPositions() {
		// Resolves the spawn data of the save stone named by lastSaveStoneId through the database
		// indexer.
		return AddressableSingletonScriptableObject<SaveStoneDatabase>.Instance[lastSaveStoneId];
	}
}
