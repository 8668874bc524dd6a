using System.Collections.Generic;
using ProjectStar.Localization;
using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class ChestID : GenericDatabaseEntry, ILocalizableData
{
    [Tooltip("if true, this chest will have a unique chest title splash")]
    public bool uniqueChest = false;

    public ChestUsage chestUsage = ChestUsage.Overworld;
    public string uniqueChestName;
    public string uniqueChestNameTerm;

    public MapRegion mapRegion = MapRegion.None;

    public SceneData dungeonSceneData;
    private void OnValidate()
    {
        if (chestUsage == ChestUsage.Overworld)
        {

            dungeonSceneData = null;
        }
        else
        {
            mapRegion = MapRegion.None;
        }
    }

    #region Localization
    public void GenerateLocalizedTerm(string category)
    {
        if (!string.IsNullOrEmpty(uniqueChestNameTerm))
            return;

        if (uniqueChest && !string.IsNullOrEmpty(uniqueChestName))
            uniqueChestNameTerm = $"{category}/{name}";
    }

    public void UpdateLocalizedContents(IDictionary<string, string> collection)
    {
        if (uniqueChest && !string.IsNullOrEmpty(uniqueChestNameTerm) && collection.TryGetValue(uniqueChestNameTerm, out string localizedValue))
            uniqueChestName = localizedValue;
    }

    public void GetLocalizedData(IList<LocalizedString> localizedStrings)
    {
        if (uniqueChest && !string.IsNullOrEmpty(uniqueChestNameTerm))
            localizedStrings.Add(new LocalizedString(uniqueChestNameTerm, uniqueChestName));
    }

    public void RemoveGeneratedTerm()
    {
        uniqueChestNameTerm = string.Empty;
    }
    #endregion

    public enum ChestUsage
    {
        Overworld, Dungeon,
        // Last, so the values already stored for Overworld and Dungeon stay as they are.
        None
    }
}

public class IntChestData : ChestID { }
