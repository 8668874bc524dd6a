/*
 * Scene metadata asset covering which scene to load in each build mode, how the scene is shown,
 * and whether its dungeon counts as complete. Scene names and addressable references come in main,
 * demo and preview variants, chosen by the game config's build mode. Completion compares this
 * scene's chest collection from the chest database against the chests saved as opened. When the
 * scene has no chests, a completion key decides instead. The title uses the same term-based
 * localization as the other data assets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ProjectStar.Localization;
using UnityEngine.AddressableAssets;
using static SceneZoneVisualsData;

[System.Serializable]
public class SceneData : ScriptableObject, ILocalizableData
{
    public SceneZoneVisualsData sceneZoneVisualsData;

    [Tooltip("is this scene data meant for game scenes")]
    public bool isGameScene = true;

    public bool isAddressableScene = true;

    [Tooltip("only if you are a addressable scene")]
    [SerializeField] AssetReference addressableScene;


    [Tooltip("only if you are a addressable scene")]
    [SerializeField] AssetReference addressableDemoScene;


    [Tooltip("only if you are a addressable scene")]
    [SerializeField] AssetReference addressablePreviewScene;

    [Header(" [ Scene Details ]")]
    [Tooltip("overworld scenes are never unloaded during scene change")]
    public bool isOverworld;
    public ZoneType zone;  //title of the zone, to load images, to show on ui

    public string sceneTitle;
    public string sceneTitleTerm;

    [Tooltip("Difficulty of mostly dungeons, will show up on map UI and world UI button")]
    public int difficultyRating;
    public bool useWideScreenBlocker;


    [SerializeField] string sceneName; //will use sceneName not index, as build greatly varies 

    [SerializeField] string demoSceneName;
    [SerializeField] string previewSceneName;
    /// <summary>
    /// These flags gate the demo and preview variants. When a flag is false, GetSceneName and
    /// GetAddressableScene fall back to the main scene in that mode.
    /// </summary>
    public bool hasDemoSceneReferences;
    public bool hasPreviewSceneReferences;


    [Tooltip("for infinity tower, no chest but completed based on key")]
    public KeyData dungeonCompletionKeyRequirement;

    [Tooltip("Flag for indication whether player is doing water walking. (Not in water, but walking on it)")]
    public bool isWaterWalking = false;

    [Space]
    ChestID[] chests;

    /// <summary>
    /// Both counts are zero when the chest database has no collection for this scene. A chest ID
    /// counts as completed when the current save file contains it.
    /// </summary>
    public void GetSceneChestCompletionInfo(out int totalChestCount, out int completedChestCount)
    {
        completedChestCount = 0;
        totalChestCount = 0;

        var dungeonCollection = ChestDatabase.Instance.GetChestDungeonCollection(this);

        if(dungeonCollection != null)
        {
            totalChestCount = dungeonCollection.collections.Count;

            for (int i = 0; i < dungeonCollection.collections.Count; i++)
            {
                var chestID = dungeonCollection.collections[i];

                if (SaveGameChestID.currSaveFileInstance.ContainsKey(chestID))
                {
                    completedChestCount++;
                }
            }
        }
    }

    public bool IsDungeonCompleted(out int totalChestCount, out int completedChestCount)
    {
        totalChestCount = 0;
        completedChestCount = 0;

        // Overworld scenes never count as completed dungeons. The outs are zeroed first because
        // out parameters must be assigned before returning.
        if (isOverworld) return false;
        GetSceneChestCompletionInfo(out totalChestCount, out completedChestCount);

        // Example: 5 chests with 5 saved is complete, while 4 saved is not. With no chests, the
        // key decides, and a null key requirement means not complete.
        if(totalChestCount > 0)
        {
            return completedChestCount >= totalChestCount;
        }
        else
        {
            return dungeonCompletionKeyRequirement != null && SaveGameKeyData.currSaveFileInstance.ContainsKey(dungeonCompletionKeyRequirement);
        }
    }

    public void GenerateLocalizedTerm(string category)
    {
        if (!string.IsNullOrEmpty(sceneTitleTerm)) return;
        if (string.IsNullOrEmpty(sceneTitle)) return;
        // Runs only when there is a title and no term yet. Example: category "Scenes" and asset
        // "Forest" give "Scenes/Forest".
        sceneTitleTerm = category + '/' + this.name;
    }

    public void UpdateLocalizedContents(IDictionary<string, string> collection)
    {
        if (string.IsNullOrEmpty(sceneTitleTerm)) return;

        // If the collection has no entry for the term, the current title stays unchanged.
        if (collection.TryGetValue(sceneTitleTerm, out string resultSceneTitleTerm))
        {
            sceneTitle = resultSceneTitleTerm;
        }
    }

    public void GetLocalizedData(IList<LocalizedString> localizedStrings)
    {
        if (string.IsNullOrEmpty(sceneTitleTerm)) return;

        localizedStrings.Add(new LocalizedString(sceneTitleTerm, sceneTitle));
    }

    public void RemoveGeneratedTerm()
    {
        sceneTitleTerm = string.Empty;
    }

    public string GetSceneName()
    {
        var gameMode = AddressableSingletonScriptableObject<GameConfig>.Instance.build.gameMode;
        // Demo or Preview mode picks its own scene name only when the matching flag is set; every
        // other case returns the main scene name. GetAddressableScene follows the same branching,
        // so a change to one must be made to both.
        if (gameMode == BuildSettingsConfig.GameMode.Demo && hasDemoSceneReferences)
        {
            return demoSceneName;
        }
        else if (gameMode == BuildSettingsConfig.GameMode.Preview && hasPreviewSceneReferences)
        {
            return previewSceneName;
        }
        else
        {
            return sceneName;
        }
    }

    public AssetReference GetAddressableScene()
    {
        var gameMode = AddressableSingletonScriptableObject<GameConfig>.Instance.build.gameMode;
        if (gameMode == BuildSettingsConfig.GameMode.Demo && hasDemoSceneReferences)
        {
            return addressableDemoScene;
        }
        else if (gameMode == BuildSettingsConfig.GameMode.Preview && hasPreviewSceneReferences)
        {
            return addressablePreviewScene;
        }
        else
        {
            return addressableScene;
        }
    }
}
