/*
 * Scene holder for an encounter's return portal, reward spawn point and difficulty batches. A
 * batch is looked up by its index in the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Playables;
using UnityEngine.Localization;
using DG.Tweening;
using ProjectStar;
using Entitas;

public class TavernTalesEncounterManager : MonoBehaviour
{
    public TavernTalesPortalBehaviour returnPortal;
    public Transform difficultyBatchContainer;
    public Transform rewardSpawnPoint;

    public List<TavernTalesDifficultyBatch> allDifficultyBatches = new List<TavernTalesDifficultyBatch>();

    public TavernTalesDifficultyBatch GetDifficultyBatch (int batchDifficulty)
    {
        // Index 0 is the default batch, and an index outside the list throws.
        return allDifficultyBatches[batchDifficulty];
    }

    #region editor
    private void OnDrawListElement (int index)
    {
        // The labels are not serialized, so they are rebuilt here whenever an element is drawn.
        allDifficultyBatches[index].difficultyLevelLabel = index == 0 ? "Default" : $"Difficulty Level {index}";
    }
    #endregion editor
}
