/*
 * Shows a map region's chest completion as score/maxScore, with a tick when complete. It also
 * shows a recommended level when the region has an entry in the config table.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIMapRegion : MonoBehaviour
{
    public TextMeshPro completionText;
    public MapRegion mapRegion;
    public GameObject completionTick;

    public GameObject levelReqRoot;
    public TMPro.TextMeshPro levelReqValueText;

    public void UpdateContent()
    {
        GameplayHelper.GetMapRegionChestCompletionInfo(mapRegion, out int score, out int maxScore);
        completionText.text = score.ToString() + "/" + maxScore.ToString();

        // The tick also shows when both values are 0.
        completionTick.SetActive(score == maxScore);

        MapConfig.MapRegionRecommendedLevelInfo test = GameConfig.Instance.mapConfig.mapRegionRecommendedLevelInfoTable.Find(item => item.region == mapRegion);

        levelReqRoot.SetActive(test != null);
        if (test != null)
        {
            SaveGameData saveGameData = Gardaro.SingletonMonoBehaviour<SaveGameManager>.Instance.currSaveSlot;

            int finalValue = test.level;

            if (saveGameData != null)
            {
                // Example: base level 10, new game plus level 2 and an increment of 5 give 20.
                // Without a current save slot the base level is shown.
                finalValue += (saveGameData.newGamePlusLevel * GameConfig.Instance.newGamePlusConfig.EnemyNGPlusLevelIncrement);
            }

            levelReqValueText.text = finalValue.ToString();
        }
    }

    public void AutoRenameMapRegionGameObject()
    {
        // Uses mapRegion's ToString.
        name = "MapRegion_" + mapRegion.ToString();
    }
}
