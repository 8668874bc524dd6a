/*
 * Rewards a finished puzzle answer. For each PuzzleAnswerCompletedEvent entity (PuzzleResetHandler
 * creates these when an answer's live list is empty), it drops the answer's loot table. The first
 * time an answer completes, it also records the answer in the completed-answers save data and
 * increments the puzzles-completed achievement counter. After handling, it destroys the event
 * entity.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using ProjectStar;
using Gardaro.ProjectStar;

public class PuzzleCompletionHandler : ReactiveSystem<GameEntity>
{
    public PuzzleCompletionHandler(Contexts contexts) : base(contexts.game)
    {
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var item in entities)
        {
            var puzzleAnswer = item.puzzleAnswerCompletedEvent.puzzleAnswerEntity.puzzleAnswer.puzzleAnswerData;
            AwardLoot(puzzleAnswer);

            SaveGameCompletedPuzzleAnswerData saveFileInstance = SaveGameCompletedPuzzleAnswerData.currSaveFileInstance;
            // Checking the save record first keeps the achievement count from rising again when a
            // repeatable answer is completed a second time.
            if (!saveFileInstance.ContainsKey(puzzleAnswer)) 
            {
                // Add to completed puzzle ans record
                saveFileInstance.AddKey(puzzleAnswer);
                // Update achievement
                SaveGameManager.Instance.currSaveSlot.achievementTracker[AchievementCondition.PUZZLES_COMPLETED]++;
            }

            // The event is one-shot and is destroyed once handled.
            item.isDestroyed = true;
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        return true;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.PuzzleAnswerCompletedEvent);
    }
    
    /// <summary>
    /// Chooses the drop position by priority: an entity marked as this answer's loot location, then
    /// the answer's last puzzle piece, then player 0's position.
    /// </summary>
    private void AwardLoot(PuzzleAnswerData answer)
    {
        // Player 0's position is read first as the fallback, so this needs the player entity to
        // exist.
        var position = Contexts.sharedInstance.game.GetEntityWithPlayerId(0).transform.value.position;
        var entity = Contexts.sharedInstance.game.GetEntityWithPuzzleLootLocation(answer);
        if (entity != null && entity.hasPuzzleLootLocation)
        {
            position = entity.transform.value.position;
        }
        else
        {
            var lastPuzzlePieceID = answer.GetLastPuzzlePieceID();
            var lastPuzzlePieceEntity = Contexts.sharedInstance.game.GetEntityWithPuzzlePieceID(lastPuzzlePieceID);
            if (lastPuzzlePieceEntity != null)
            {
                position = lastPuzzlePieceEntity.transform.value.position;
            }
        }
        Contexts.sharedInstance.game.CreateLootDropEvent(position, answer.lootTable);
    }
}
