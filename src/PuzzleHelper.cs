/*
 * Static helpers that rebuild puzzle answer state from the save and reset puzzle pieces.
 * RestorePuzzleStates goes through every answer in the database and creates an entity where none
 * exists. It marks the answer Deactivated unless one of its loot chests is missing from the saved
 * chest IDs, then calls ResetPuzzle. ResetPuzzle rebuilds the live answer list, resets each piece
 * through ResetPuzzlePiece, and arms a paused timer that moves the answer to Reset. A piece stays
 * usable only while some answer that is not Deactivated or Completed still accepts it, so answer
 * states must be set before their pieces are reset.
 */
using System.Collections.Generic;
using Gardaro;
using ProjectStar;
using UnityEngine;

public static class PuzzleHelper
{
    public static void RestorePuzzleStates() {
        SaveGameData currSave = SaveGameManager.Instance.currSaveSlot;
        foreach (var puzzleAnswerKV in PuzzleAnswerDatabase.Instance.contentTable) {
            PuzzleAnswerData answerData = puzzleAnswerKV.Value;
            GameEntity e = Contexts.sharedInstance.game.GetEntityWithPuzzleAnswer(answerData);
            if (e == null) {
                e = Contexts.sharedInstance.game.CreateEntity();
                e.AddPuzzleAnswerState(PuzzleAnswerState.Idle);
                e.AddPuzzleAnswer(answerData, new List<PuzzlePieceID>(), null);
            }
            // Each answer starts inactive and Deactivated, and goes back to Idle if any of its loot
            // chests is missing from the save.
            e.isInactive = true;
            e.puzzleAnswerState.value = PuzzleAnswerState.Deactivated;
            foreach (var chestId in e.puzzleAnswer.puzzleAnswerData.GetLootChestIDTable()) {
                if (!SaveGameChestID.currSaveFileInstance.ContainsKey(chestId)) {
                    e.puzzleAnswerState.value = PuzzleAnswerState.Idle;
                }
            }
            // Pieces are reset without animation here. IsPuzzlePieceStillValidAnswer reads every
            // answer's state, so when an answer's pieces are checked, answers later in this loop
            // still hold their previous state, or are ignored if they have no entity yet.
            ResetPuzzle(false, e); 
        }
    }
    
    /// <summary>
    /// Returns true only when every loot chest ID of the answer is in the saved chest set. An
    /// answer with no chests counts as looted.
    /// </summary>
    public static bool IsPuzzleAnswerLootedCompletely(this PuzzleAnswerData answerData) {
        bool lootedCompletely = true;
        foreach (ChestID chestId in answerData.GetLootChestIDTable()) {
            if (!SaveGameChestID.currSaveFileInstance.ContainsKey(chestId)) {
                lootedCompletely = false;
                return false;
            }
        }
        return lootedCompletely;
    }
    
    public static void ResetPuzzle(bool playAnim, GameEntity puzzleAnswerEntity) {
        PuzzleAnswerComponent puzzleAnswer = puzzleAnswerEntity.puzzleAnswer;
        PuzzleAnswerData answerData = puzzleAnswer.puzzleAnswerData;
        // Live answers are rebuilt from the data each time and the first activated piece is
        // cleared, so progress on a partly solved answer is lost.
        puzzleAnswer.liveAnswers = answerData.PopulateLiveAnswers();
        puzzleAnswer.initialActivatedPuzzlePiece = null;
        foreach (var puzzlePiece in puzzleAnswer.liveAnswers) {
            ResetPuzzlePiece(playAnim, puzzlePiece);
        }
        // Timed answers get a paused timer of validAnswerDuration that sets the state to Reset
        // when it fires. ReplaceTimerCallback replaces any earlier list, so repeated resets leave
        // one timer.
        if (!answerData.infiniteTimeDuration) {
            TimerCallbackInfo timerCallbackInfo = new TimerCallbackInfo();
            timerCallbackInfo.timeToInvoke = answerData.validAnswerDuration;
            timerCallbackInfo.isPaused = true;
            timerCallbackInfo.targetCallback = () => {
                puzzleAnswerEntity.puzzleAnswerState.value = PuzzleAnswerState.Reset;
            };
            puzzleAnswerEntity.ReplaceTimerCallback(new List<TimerCallbackInfo>() {
                timerCallbackInfo
            });         
        }
    }
    
    public static void ResetPuzzlePiece(bool playAnim, PuzzlePieceID puzzlePieceID) {
        GameEntity puzzlePieceEntity = Contexts.sharedInstance.game.GetEntityWithPuzzlePieceID(puzzlePieceID);
        // A piece with no entity, or with no IPuzzlePiece component on its transform, is skipped
        // silently.
        if (puzzlePieceEntity != null && puzzlePieceEntity.transform.value.TryGetComponent<IPuzzlePiece>(out IPuzzlePiece puzzlePiece)) {
            if (IsPuzzlePieceStillValidAnswer(puzzlePieceID)) {
                puzzlePieceEntity.isInactive = true;
                puzzlePieceEntity.isInactive = false;
                puzzlePieceEntity.puzzlePieceInteractedCount.value = 0;
                puzzlePiece.ShowReset(playAnim, () => {});
            }
            else {
                // No active answer accepts this piece any more, so it is shown disabled, its
                // interaction count is zeroed and it is made inactive.
                puzzlePiece.ShowDisabled(true);
                puzzlePieceEntity.puzzlePieceInteractedCount.value = 0;
                puzzlePieceEntity.isInactive = true;
            }
        }
    }
    
    /// <summary>
    /// An answer without an entity is ignored. The piece counts as valid if any answer in a state
    /// other than Deactivated or Completed lists it as a valid entry.
    /// </summary>
    public static bool IsPuzzlePieceStillValidAnswer(PuzzlePieceID puzzlePieceID) {
        foreach (var puzzleAnswerKV in PuzzleAnswerDatabase.Instance.contentTable) {
            var answerData = puzzleAnswerKV.Value;
            var puzzleAnswerEntity = Contexts.sharedInstance.game.GetEntityWithPuzzleAnswer(answerData);
            if (puzzleAnswerEntity != null) {
                PuzzleAnswerState state = puzzleAnswerEntity.puzzleAnswerState.value;
                if (state != PuzzleAnswerState.Deactivated && state != PuzzleAnswerState.Completed && answerData.IsPuzzlePieceValidEntry(puzzlePieceID)) {
                    return true;
                }
            }
        }
        return false;
    }
}
