/*
 * Holds player settings and persists them in one of two backends. The parameterless constructor
 * uses PlayerPrefs keys; the path constructor uses a serialized file through IFileSystem.
 * SaveSettings, LoadSettings and DeleteSavedSettings each dispatch on that choice. File loads
 * deserialize a second instance and pull its values in through Copy, which also migrates older
 * versions and writes the migrated result straight back. Separate counters track which Mew Game
 * and NG+ unlock splashes have been shown.
 */
using System;
using System.IO;
using Gardaro.Framework.FileSystem;
using UnityEngine;
using Gardaro.ProjectStar;

[Serializable]
public class SaveSettingsData
{ 
    /// <summary>
    /// The current settings format; Copy upgrades any loaded version below this.
    /// </summary>
    const int globalSaveSettingsVersion = 1;
    /// <summary>
    /// Loaded data below this version gets cameraShake reset to 1 during Copy.
    /// </summary>
    const int accessibilitySettingsUpdateVersion = 1;
    /// <summary>
    /// Stays 0 until a file load brings in a stored version; the PlayerPrefs backend neither reads
    /// nor writes it.
    /// </summary>
    private int saveSettingsVersion;

    /// <summary>
    /// -1 is the stored default for width and height, both in the constructor and as the
    /// PlayerPrefs fallback.
    /// </summary>
    public const int DEFAULT_RES_WIDTH = -1;
    public const int DEFAULT_RES_HEIGHT = -1;
    public const float TARGET_REFRESH_RATE = 60.0f;
    public const float DEFAULT_DRAW_DISTANCE = 0.5f;
    public int screenMode;
    public int resolutionValue;
    public int resolutionWidth;
    public int resolutionHeight;
    public float drawDistance;

    public float musicVolume;
    public float soundVolume;

    public float rumbleSensitivity;
    public float controllerDeadzone;
    public float cameraShake;

    public string language;
    public int languageIndex;

    /// <summary>
    /// Set only by the path constructor; Copy leaves it and isUseFile alone, so loading never
    /// switches backends.
    /// </summary>
    private string savePath;
    private bool isUseFile;

    public int shownMewGameUnlockedSplash;
    public int shownNewGamePlusUnlockedSplash;
    /// <summary>
    /// Raised by AllowNewGamePlusConversion to one above the finished save's NG+ level, and
    /// compared against that level before the NG+ splash counter is reset.
    /// </summary>
    public int highestNewGamePlusSplashLevelShown;
    public MewGameFlags completedMewGameModifiers;
    
    public SaveSettingsData()
    {
        saveSettingsVersion = 0;
        screenMode = 0;
        resolutionValue = 0;
        resolutionWidth = DEFAULT_RES_WIDTH;
        resolutionHeight = DEFAULT_RES_HEIGHT;
        drawDistance = DEFAULT_DRAW_DISTANCE;
        // Chained assignment: rumble, music and sound all start at 1.0.
        rumbleSensitivity = musicVolume = soundVolume = 1.0f;
        controllerDeadzone = 0.0f;
        cameraShake = 1.0f;
        language = string.Empty;
        languageIndex = -1;
        shownMewGameUnlockedSplash = 0;
        shownNewGamePlusUnlockedSplash = 0;
        highestNewGamePlusSplashLevelShown = 0;
        completedMewGameModifiers = MewGameFlags.None;
    }
    
    /// <summary>
    /// File backend: this() applies the same defaults first, then the path is stored.
    /// </summary>
    public SaveSettingsData(string path) : this()
    {
        savePath = path;
        isUseFile = true;
    }
    
    /// <summary>
    /// Field-by-field copy of the settings values, version included; the backend fields savePath
    /// and isUseFile are not copied.
    /// </summary>
    public void Copy(SaveSettingsData otherData)
    {
        screenMode = otherData.screenMode;
        resolutionValue = otherData.resolutionValue;
        resolutionWidth = otherData.resolutionWidth;
        resolutionHeight = otherData.resolutionHeight;
        musicVolume = otherData.musicVolume;
        soundVolume = otherData.soundVolume;
        rumbleSensitivity = otherData.rumbleSensitivity;
        controllerDeadzone = otherData.controllerDeadzone;
        cameraShake = otherData.cameraShake;
        language = otherData.language;
        languageIndex = otherData.languageIndex;
        shownMewGameUnlockedSplash = otherData.shownMewGameUnlockedSplash;
        shownNewGamePlusUnlockedSplash = otherData.shownNewGamePlusUnlockedSplash;
        highestNewGamePlusSplashLevelShown = otherData.highestNewGamePlusSplashLevelShown;
        completedMewGameModifiers = otherData.completedMewGameModifiers;
        drawDistance = otherData.drawDistance;
        saveSettingsVersion = otherData.saveSettingsVersion;

        // Check for new Vers of save settingss
        if (saveSettingsVersion < globalSaveSettingsVersion)
        {
            // Migrate each new modified Save settings to be more consistent
            if (saveSettingsVersion < accessibilitySettingsUpdateVersion)
            {
                // Migrate the values here
                cameraShake = 1;
            }

            // Update new save settings 
            saveSettingsVersion = globalSaveSettingsVersion;
            // Writes the upgraded values back right away, to savePath when this is the file
            // backend. Example: a file stored at version 0 loads with cameraShake forced to 1 and
            // version 1, and is rewritten.
            this.SaveSettings();
            Debug.Log(string.Format("Detected new version of settings ... \nCurrent: [{0}], New: [{1}]", saveSettingsVersion, globalSaveSettingsVersion));
        }
    }

    public void SaveSettings()
    {
        // isUseFile picks the backend, and only that one is written.
        if (isUseFile)
        {
            Internal_SaveSettings(savePath);
            return;
        }

        Internal_SaveSettings();
    }

    /// <summary>
    /// Writes each setting under its own key; the version field is not stored here.
    /// </summary>
    void Internal_SaveSettings()
    {
        PlayerPrefs.SetInt("screenMode", this.screenMode);
        PlayerPrefs.SetInt("resolutionValue", this.resolutionValue);
        PlayerPrefs.SetInt("resolutionWidth", this.resolutionWidth);
        PlayerPrefs.SetInt("resolutionHeight", this.resolutionHeight);

        // Settings
        PlayerPrefs.SetFloat("drawDistance", this.drawDistance);
        PlayerPrefs.SetFloat("musicVolume", this.musicVolume);
        PlayerPrefs.SetFloat("soundVolume", this.soundVolume);
        PlayerPrefs.SetFloat("rumbleSensitivity", this.rumbleSensitivity);
        PlayerPrefs.SetFloat("controllerDeadzone", this.controllerDeadzone);
        PlayerPrefs.SetFloat("cameraShake", this.cameraShake);
        PlayerPrefs.SetString("language", this.language);
        PlayerPrefs.SetInt("languageIndex", this.languageIndex);
        PlayerPrefs.SetInt("shownMewGameUnlockedSplash", this.shownMewGameUnlockedSplash);
        PlayerPrefs.SetInt("shownNewGamePlusUnlockedSplash", this.shownNewGamePlusUnlockedSplash);
        PlayerPrefs.SetInt("highestNewGamePlusSplashLevelShown", this.highestNewGamePlusSplashLevelShown);
        PlayerPrefs.SetInt("completedMewGameModifiers", (int) this.completedMewGameModifiers);
    }

    /// <summary>
    /// Empty paths are rejected with a warning, and serialization exceptions are logged and
    /// swallowed, so callers get no signal that the write failed.
    /// </summary>
    void Internal_SaveSettings(string path)
    {
        Debug.Log("Save Settings called for path " + path);
        if (string.IsNullOrEmpty(path))
        {
            Debug.LogWarning("Path is not valid!");
            return;
        }
                
        try
        {
            Contexts.sharedInstance.framework.fileSystem.value.Serialize(path, this);
        }
        catch (System.Exception ex)
        {
            Debug.LogError(string.Format("Error saving with filesystem - {0}", ex));
        }
    }

    /// <summary>
    /// Only the file backend can return false: when the path is empty, the file is missing, or
    /// deserialization gives null. The instance is then unchanged.
    /// </summary>
    public bool LoadSettings()
    {
        if (isUseFile)
            return Internal_LoadSettings(savePath);

        return Internal_LoadSettings();
    }

    /// <summary>
    /// Every missing key falls back to the constructor's default, so this always returns true.
    /// </summary>
    bool Internal_LoadSettings()
    {
        this.screenMode = PlayerPrefs.GetInt("screenMode", 0);
        this.resolutionValue = PlayerPrefs.GetInt("resolutionValue", 0);
        this.resolutionWidth = PlayerPrefs.GetInt("resolutionWidth", DEFAULT_RES_WIDTH);
        this.resolutionHeight = PlayerPrefs.GetInt("resolutionHeight", DEFAULT_RES_HEIGHT);

        this.drawDistance = PlayerPrefs.GetFloat("drawDistance", DEFAULT_DRAW_DISTANCE);
        this.rumbleSensitivity = PlayerPrefs.GetFloat("rumbleSensitivity", 1.0f);
        this.controllerDeadzone = PlayerPrefs.GetFloat("controllerDeadzone", 0.0f);
        this.cameraShake = PlayerPrefs.GetFloat("cameraShake", 1.0f);
        this.musicVolume = PlayerPrefs.GetFloat("musicVolume", 1.0f);
        this.soundVolume = PlayerPrefs.GetFloat("soundVolume", 1.0f);
        this.language = PlayerPrefs.GetString("language", string.Empty);
        this.languageIndex = PlayerPrefs.GetInt("languageIndex", -1);
        this.shownMewGameUnlockedSplash = PlayerPrefs.GetInt("shownMewGameUnlockedSplash", 0);
        this.shownNewGamePlusUnlockedSplash = PlayerPrefs.GetInt("shownNewGamePlusUnlockedSplash", 0);
        this.highestNewGamePlusSplashLevelShown = PlayerPrefs.GetInt("highestNewGamePlusSplashLevelShown", 0);
        this.completedMewGameModifiers = (MewGameFlags) PlayerPrefs.GetInt("completedMewGameModifiers", 0);
        return true;
    }

    bool Internal_LoadSettings(string path)
    {
        Debug.Log("Load called for path " + path);
        
        IFileSystem fs;
        // Outside play mode, Contexts is not used and FileSystemHelper supplies the file system
        // instead.
        if (Application.isPlaying)
            fs = Contexts.sharedInstance.framework.fileSystem.value;
        else
            fs = FileSystemHelper.GetFileSystem();

        if (string.IsNullOrEmpty(path) || !fs.Exists(path))
            return false;

        SaveSettingsData loadedData = fs.Deserialize<SaveSettingsData>(path);
        if (loadedData == null)
        {
            Debug.LogWarning("Deserialized SaveSettingsData is invalid");
            return false;
        }

        // Copy may migrate and re-save the file, so a load can also write.
        this.Copy(loadedData);
        return true;
    }

    public void DeleteSavedSettings()
    {
        if (isUseFile)
        {
            Internal_DeleteSettings(savePath);
            return;
        }

        Internal_DeleteSettings();
    }

    /// <summary>
    /// Removes the fixed settings file and its ".bak" copy.
    /// </summary>
    void Internal_DeleteSettings(string savePath)
    {
        IFileSystem fs = Contexts.sharedInstance.framework.fileSystem.value;
        fs.Delete(Constants.Paths.saveSettingsFilePath);
        fs.Delete(Constants.Paths.saveSettingsFilePath + ".bak");
    }

    void Internal_DeleteSettings()
    {
        PlayerPrefs.DeleteKey("screenMode");
        PlayerPrefs.DeleteKey("resolutionValue");
        PlayerPrefs.DeleteKey("resolutionWidth");
        PlayerPrefs.DeleteKey("resolutionHeight");

        PlayerPrefs.DeleteKey("drawDistance");
        PlayerPrefs.DeleteKey("musicVolume");
        PlayerPrefs.DeleteKey("soundVolume");
        PlayerPrefs.DeleteKey("rumbleSensitivity");
        PlayerPrefs.DeleteKey("controllerDeadzone");
        PlayerPrefs.DeleteKey("cameraShake");
        PlayerPrefs.DeleteKey("language");
        PlayerPrefs.DeleteKey("languageIndex");
        PlayerPrefs.DeleteKey("shownMewGameUnlockedSplash");
        PlayerPrefs.DeleteKey("shownNewGamePlusUnlockedSplash");
        PlayerPrefs.DeleteKey("highestNewGamePlusSplashLevelShown");
        PlayerPrefs.DeleteKey("completedMewGameModifiers");
    }

    /// <summary>
    /// -1 is the unsaved marker set by the constructor, the PlayerPrefs fallback and
    /// DeleteLangaugeSettings.
    /// </summary>
    public bool HasLanguageBeenSaved()
    {
        return this.languageIndex != -1;
    }

    /// <summary>
    /// Clears the two PlayerPrefs keys whatever the backend, and resets the in-memory values; a
    /// file backend keeps its stored language until SaveSettings runs again.
    /// </summary>
    public void DeleteLangaugeSettings()
    {
        PlayerPrefs.DeleteKey("language");
        PlayerPrefs.DeleteKey("languageIndex");

        this.language = string.Empty;
        this.languageIndex = -1;
    }

    /// <summary>
    /// Multi-line dump for logging, with one setting per line under a header line.
    /// </summary>
    public override string ToString()
    {
        string str = "";

        str += "----- Contents of Saved Settings -----\n";
        str += string.Format("Screen Mode: {0} \n", this.screenMode);
        str += string.Format("Resolution: {0}\n", this.resolutionValue);
        str += string.Format("Resolution Width: {0}\n", this.resolutionWidth);
        str += string.Format("Resolution Height: {0} \n", this.resolutionHeight);
        str += string.Format("Draw Distance: {0} \n", this.drawDistance);
        str += string.Format("Music Volume: {0} \n", this.musicVolume);
        str += string.Format("Sound Volume: {0} \n", this.soundVolume);
        str += string.Format("Rumble Volume: {0} \n", this.rumbleSensitivity);
        str += string.Format("controllerDeadzone: {0} \n", this.controllerDeadzone);
        str += "Language: " + this.language + " \n";
        str += string.Format("shownMewGameUnlockedSplash : {0} \n", shownMewGameUnlockedSplash);
        str += string.Format("ShownNewGamePlusUnlockedSplash : {0} \n", shownNewGamePlusUnlockedSplash);
        str += string.Format("highestNewGamePlusSplashLevelShown : {0} \n", highestNewGamePlusSplashLevelShown);
        str += string.Format("completedMewGameModifiers : {0} \n", completedMewGameModifiers);
        return str;
    }
}
