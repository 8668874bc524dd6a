/*
 * Helpers that build encounter data for a level count, store it as the selected data, and send the
 * player through the tavern portal.
 */
using Entitas;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.SceneManagement;
using ProjectStar;
using UnityEngine.Playables;

public static class TavernTalesUtility
{
    public static TavernTalesData GetDifficultyDataAtLevel (TavernTalesEncounterDataAsset encounterDataAsset, int difficultyLevel)
    {
        // Builds fresh data on each call and does not store it.
        var encounterData = encounterDataAsset.GetTavernTalesData(difficultyLevel);
        return encounterData;
    }
    public static void FinalizeDifficulty(TavernTalesEncounterDataAsset encounterDataAsset, int difficultyLevel) {
        var data = encounterDataAsset.GetTavernTalesData(difficultyLevel);
        // Replaces the selected data that TavernTalesSpawnReward reads later.
        Contexts.sharedInstance.game.ReplaceSelectedTavernTalesData (data);
    }

    public static void GoToTargetScene(PortalID portal) {
        var manager = TavernTalesTavernManager.Instance;
        // With no tavern manager in the scene, this does nothing.
        if(manager == null) {
            return;
        }
        manager.portalBehaviour.destinationPortal = portal;
        manager.portalBehaviour.OnInteract ();
    }

}
