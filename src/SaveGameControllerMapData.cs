/*
 * Holds saved controller key bindings, a string map keyed by controller map id plus one string of
 * action ids, and reads, writes and deletes them as a single file at a path fixed when the object
 * is constructed. Loading deserializes a fresh instance and copies its fields into this one, so
 * existing references to this object stay valid. In play mode the file system comes from the
 * shared framework context; outside play mode Exists and loading fall back to a helper-provided
 * file system, while saving and deleting use the context in both cases.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Gardaro.Framework.FileSystem;
using Rewired;
using UnityEngine;

[Serializable]
public class SaveGameControllerMapData
{
    /// <summary>
    /// The 4 is only an initial capacity; the map grows as more controller maps are added.
    /// </summary>
    public Dictionary<string, string> container = new Dictionary<string, string>(4);
}

[Serializable]
public class SaveGameSettingsControllerMapData
{
    public SaveGameControllerMapData controllerMapData;

    public string allActionIdsString;

    private string savePath;

    /// <summary>
    /// Leaves savePath null, so until the path constructor is used, Exists and LoadSettings return
    /// false and SaveSettings only logs a warning.
    /// </summary>
    public SaveGameSettingsControllerMapData()
    {
        controllerMapData = new SaveGameControllerMapData();
        allActionIdsString = string.Empty;
    }

    public SaveGameSettingsControllerMapData(string path) : this()
    {
        savePath = path;
    }

    /// <summary>
    /// Copies references rather than contents, so afterwards both objects share one
    /// controllerMapData instance; savePath is not copied and stays as it was.
    /// </summary>
    public void Copy(SaveGameSettingsControllerMapData data)
    {
        controllerMapData = data.controllerMapData;
        allActionIdsString = data.allActionIdsString;
    }

    public bool Exists()
    {
        IFileSystem fs;
        if (Application.isPlaying)
        {
            fs = Contexts.sharedInstance.framework.fileSystem.value;
        }
        else
        {
            fs = FileSystemHelper.GetFileSystem();
        }
        // A null or empty path reports false without querying the file system.
        return !string.IsNullOrEmpty(savePath) && fs.Exists(savePath);
    }

    public void SaveSettings()
    {
        Internal_SaveSettings(savePath);
    }
    private void Internal_SaveSettings(string path)
    {
        Debug.Log("Save Settings called for path " + path);
        if (string.IsNullOrEmpty(path))
        {
            Debug.LogWarning("Path is not valid!");
            return;
        }

        // Serialization errors are logged and not rethrown, so SaveSettings returns normally
        // whether or not the write succeeded.
        try
        {
            Contexts.sharedInstance.framework.fileSystem.value.Serialize(path, this);
        }
        catch (Exception e)
        {
            Debug.LogError(string.Format("Error saving with filesystem - {0}",e));
        }
    }

    public bool LoadSettings()
    {
        return Internal_LoadSettings(savePath);
    }

    private bool Internal_LoadSettings(string path)
    {
        Debug.Log("Load called for path " + path);

        IFileSystem fs;
        if (Application.isPlaying)
        {
            fs = Contexts.sharedInstance.framework.fileSystem.value;
        }
        else
        {
            fs = FileSystemHelper.GetFileSystem();
        }
        
        // A missing path or file yields false and leaves the current bindings unchanged.
        if (string.IsNullOrEmpty(path) || !fs.Exists(path))
        {
            return false;
        }

        SaveGameSettingsControllerMapData data = fs.Deserialize<SaveGameSettingsControllerMapData>(path);

        // A null result counts as a failed load; Copy is skipped, so the current bindings stay as
        // they were.
        if (data == null)
        {
            Debug.LogWarning("Deserialized SaveGameSettingsControllerMapData is invalid");
            return false;
        }
        Copy(data);
        return true;
    }

    public void DeleteSavedSettings()
    {
        Internal_DeleteSettings(savePath);
    }
    
    private void Internal_DeleteSettings(string savePath)
    {
        var fileSystem = Contexts.sharedInstance.framework.fileSystem.value;
        fileSystem.Delete(savePath);
        // The same path with a .bak suffix is deleted too, so no copy of the bindings remains
        // beside the main file.
        fileSystem.Delete(savePath + ".bak");
    }

    /// <summary>
    /// Builds a readable dump with one line per controller map entry followed by the action id
    /// string.
    /// </summary>
    public override string ToString()
    {
        string contentsOfObject = "----- Contents of Saved Keybinds -----\n";

        foreach (var controllerMap in controllerMapData.container)
        {
            contentsOfObject += "Controller Map Id: "+ controllerMap.Key + ", Controller Map Data: "+ controllerMap.Value +" \n";
        }

        contentsOfObject += "Action Ids: " + allActionIdsString + " \n";
        return contentsOfObject;
    }
}
