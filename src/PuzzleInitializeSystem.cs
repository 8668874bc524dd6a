/*
 * Builds and resets the puzzle answer entities from PuzzleAnswerDatabase. This happens at startup
 * and again when a scene transition's intro ends, except for internal portal changes. Each
 * database entry gets one entity, created on first use with Idle state and an empty live list, and
 * is then marked Inactive and Idle. Answers whose loot has been completely taken become
 * Deactivated. For the rest, the chests in their loot tables are destroyed in the scene and
 * PuzzleHelper.ResetPuzzle is called with false.
 */
using Entitas;
using ProjectStar;
using UnityEngine;
using System.Collections.Generic;

public class PuzzleInitializeSystem : IInitializeSystem, ISystem, ISceneChangeStatusListener
{
    /// <summary>
    /// Group for chest entities
    /// </summary>
    private readonly IGroup<GameEntity> chestEntities;

    public PuzzleInitializeSystem(Contexts contexts)
    {
        this.chestEntities = contexts.game.GetGroup(GameMatcher.Chest);
    }

    public void Initialize()
    {
        // The ?. skips registration when there is no scene command owner, leaving only the startup
        // population.
        Contexts.sharedInstance.framework.sceneCommandOwnerEntity?.AddSceneChangeStatusListener(this);

        PopulatePuzzleAnswers();
    }

    public void OnSceneChangeStatus(FrameworkEntity entity, SceneChangeStatus status)
    {
        // Scene changes through an internal portal return before any repopulation.
        if (SceneChangeSystem.IsSceneChangeInternalPortal())
        {
            return;
        }

        if (status == SceneChangeStatus.TransitIntroEnd)
        {
            PopulatePuzzleAnswers();
        }
    }

    private void PopulatePuzzleAnswers()
    {
        foreach (var item in PuzzleAnswerDatabase.Instance.contentTable)
        {
            var puzzleAnswerEntity = Contexts.sharedInstance.game.GetEntityWithPuzzleAnswer(item.Value);
            // Looking up by answer data keeps one entity per database entry across repeated calls.
            if (puzzleAnswerEntity == null)
            {
                puzzleAnswerEntity = Contexts.sharedInstance.game.CreateEntity();
                puzzleAnswerEntity.AddPuzzleAnswerState(PuzzleAnswerState.Idle);
                puzzleAnswerEntity.AddPuzzleAnswer(item.Value, new List<PuzzlePieceID>(), null);
            }
            // Every answer, whether new or existing, is put back to Inactive and Idle, which drops
            // any activation that was in progress.
            puzzleAnswerEntity.isInactive = true;
            puzzleAnswerEntity.puzzleAnswerState.value = PuzzleAnswerState.Idle;

            if (PuzzleHelper.IsPuzzleAnswerLootedCompletely(puzzleAnswerEntity.puzzleAnswer.puzzleAnswerData))
            {
                puzzleAnswerEntity.puzzleAnswerState.value = PuzzleAnswerState.Deactivated;
            }
            else
            {
                // Destroy All Chest in the LootTable
                foreach (var lootItem in puzzleAnswerEntity.puzzleAnswer.puzzleAnswerData.lootTable.list)
                {
                    // Each chest entity in the scene is compared with each loot entry's chest ID,
                    // so the cost grows with loot entries times chests.
                    foreach (var e in chestEntities)
                    {
                        if (e.chest.value.GetChestID() == lootItem.chestID)
                        {
                            // Destroy the chest opject.
                            e.chest.value.gameObject.MarkEntityDestroy();
                        }
                    }
                }

                // Reset the puzzle answer
                PuzzleHelper.ResetPuzzle(false, puzzleAnswerEntity);
            }
        }
    }
}
