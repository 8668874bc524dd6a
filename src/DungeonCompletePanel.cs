/*
 * Shows the completion banner for a dungeon or an overworld region. Each entry point picks which
 * subtitle label is visible, looks up the localized name and passes it to the string Show. That
 * Show opens the panel and plays the completion sound only when the text is non-empty. The silent
 * variant calls the base Show directly, skipping the sound, and OnDisplayDataSet copies the cached
 * string into the title.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using TMPro;
using ProjectStar.Localization;

public class DungeonCompletePanel : UIPanelDynamicData<string>
{
    public TextMeshProUGUI title;
    public TextMeshProUGUI dungeonComplete;
    public TextMeshProUGUI regionComplete;

    protected override void Link(GUIEntity entity)
    {
        base.Link(entity);
        entity.AddDungeonCompletePanel(this);
    }

    public void Show(SceneData sceneData)
    {
        // The dungeon label is turned on and the region label off before the title is shown.
        dungeonComplete.gameObject.SetActive(true);
        regionComplete.gameObject.SetActive(false);
        string displayString = LocalizationTools.TranslateOrDefault(sceneData.sceneTitleTerm, sceneData.sceneTitle);
        Show(displayString);
    }

    public void ShowOverworldRegionCompleted(MapRegion mapRegion)
    {
        // Both labels are cleared first; if the region has no entry in the table, nothing is shown
        // and both stay hidden.
        dungeonComplete.gameObject.SetActive(false);
        regionComplete.gameObject.SetActive(false);
        if (AddressableSingletonScriptableObject<GameConfig>.Instance.mapConfig.mapRegionInfoTable.TryGetValue(
                mapRegion, out var mapRegionNameInfo))
        {
            dungeonComplete.gameObject.SetActive(false);
            regionComplete.gameObject.SetActive(true);
            
            string displayString = LocalizationTools.TranslateOrDefault(mapRegionNameInfo.regionNameTerm, mapRegionNameInfo.regionName);
            Show(displayString);
        }
    }

    public override void Show(string displayData, System.Action completionCallback = null)
    {
        // Null or empty text shows no panel and plays no sound.
        if (displayData != null && !string.IsNullOrEmpty(displayData))
        {
            base.Show(displayData, completionCallback);
            
            AudioConfig audioConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig;
            Contexts.sharedInstance.audio.PlaySound(audioConfig.dungeonCompleted);
        }
    }

    public void ShowDungeonCompleteSilent(SceneData sceneData)
    {
        dungeonComplete.gameObject.SetActive(true);
        regionComplete.gameObject.SetActive(false);
        string displayString = LocalizationTools.TranslateOrDefault(sceneData.sceneTitleTerm, sceneData.sceneTitle);

        if (displayString != null && !string.IsNullOrEmpty(displayString))
        {
            // Calling base.Show skips this class's override, so no completion sound plays.
            base.Show(displayString);
        }
     
    }

    protected override void OnDisplayDataSet()
    {
        // The title takes whatever string reached Show, whether a dungeon or a region name.
        title.text = cachedDisplayData;
    }
}
