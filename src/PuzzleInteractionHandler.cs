/*
 * Turns combat hits on puzzle pieces into puzzle answer progress. Each frame it consumes every
 * DestructibleHitEvent. If the hit target is an active puzzle piece, that piece's interaction
 * count rises. Every Idle or Activated answer that accepts the piece then becomes Activated and
 * non-Inactive, and the piece is processed for it. Processing shows the piece as valid, records
 * the first activating piece, unpauses the answer's timers and removes the piece from the live
 * list. When the answer's pieces are exhausted, the answer is set to Reset for PuzzleResetHandler
 * to resolve.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;
using UnityEngine;
using ProjectStar;

public class PuzzleInteractionHandler : IExecuteSystem, ISystem
{
    private readonly IGroup<GameEntity> puzzleAnswerEntities;
    private readonly IGroup<CombatEntity> hitEventEntities;
    /// <summary>
    /// GetEntities fills this list each call, so answers are walked from a copy of the group
    /// without allocating a new list.
    /// </summary>
    private readonly List<GameEntity> buffer = new List<GameEntity>(16);

    public PuzzleInteractionHandler(Contexts contexts)
    {
        this.hitEventEntities = contexts.combat.GetGroup(CombatMatcher.DestructibleHitEvent);
        this.puzzleAnswerEntities = contexts.game.GetGroup(GameMatcher.AllOf(
            GameMatcher.PuzzleAnswer,
            GameMatcher.PuzzleAnswerState
            ));
    }

    public void Execute()
    {
        foreach (var entity in this.hitEventEntities)
        {
            PuzzlePieceID puzzlePieceID;
            if (ValidatePuzzlePieceHitEvent(entity, out puzzlePieceID))
            {
                UpdatePuzzleAnswers(puzzlePieceID);
            }
            // Every hit event is destroyed after this pass, valid or not, so each hit counts only
            // once.
            entity.isDestroyed = true;
        }
    }

    /// <summary>
    /// Returns true if the given entity represents a valid hit event with a puzzle piece.
    /// </summary>
    private bool ValidatePuzzlePieceHitEvent(CombatEntity entity, out PuzzlePieceID puzzlePieceID)
    {
        puzzlePieceID = null;

        if (entity.target == null || entity.target.value == null)
        {
            return false;
        }

        var targetEntity = entity.target.value;
        // Hits on inactive pieces are ignored and not counted.
        if (targetEntity.hasPuzzlePieceID && !targetEntity.isInactive)
        {
            puzzlePieceID = targetEntity.puzzlePieceID.value;
            
            // IsPuzzleAnswerPiecesExhausted reads this count to find untouched pieces and pieces
            // hit more than once. Pieces without the component are still accepted.
            if (targetEntity.hasPuzzlePieceInteractedCount)
            {
                targetEntity.puzzlePieceInteractedCount.value++;
            }

            return true;
        }

        return false;
    }

    private void UpdatePuzzleAnswers(PuzzlePieceID puzzlePieceID)
    {
        foreach (var item in this.puzzleAnswerEntities.GetEntities(this.buffer))
        {
            PuzzleAnswerState state = item.puzzleAnswerState.value;
            // Answers that are Completed, Deactivated or Reset ignore hits.
            if (state == PuzzleAnswerState.Idle || state == PuzzleAnswerState.Activated)
            {
                if (item.puzzleAnswer.puzzleAnswerData.IsPuzzlePieceValidEntry(puzzlePieceID))
                { 
                    item.puzzleAnswerState.value = PuzzleAnswerState.Activated;
                    // Clearing Inactive is what triggers PuzzleActivateFeedbackHandler to start
                    // the timer sound and the UI.
                    item.isInactive = false;

                    ProcessPuzzlePieceEntry(item, puzzlePieceID);
                }
            }
        }
    }

    private void ProcessPuzzlePieceEntry(GameEntity puzzleAnswerEntity, PuzzlePieceID puzzlePieceID)
    {
        var puzzleAnswerComponent = puzzleAnswerEntity.puzzleAnswer;
        var puzzleAnswer = puzzleAnswerComponent.puzzleAnswerData;

        FlagValidInteractionPuzzlePiece(puzzlePieceID);

        // Only the first accepted piece is stored and later hits keep it; it stays null if the
        // piece entity is not found.
        if (puzzleAnswerComponent.initialActivatedPuzzlePiece == null)
        {
            puzzleAnswerComponent.initialActivatedPuzzlePiece = Contexts.sharedInstance.game.GetEntityWithPuzzlePieceID(puzzlePieceID);
        }
 
        if (puzzleAnswerEntity.hasTimerCallback)
        {
            puzzleAnswerEntity.timerCallback.infoTable.ForEach((TimerCallbackInfo item) =>
            {
                item.isPaused = false;
            });
        }
 
        // When the live list is already empty, nothing is removed and no reset is requested here.
        if (puzzleAnswerComponent.liveAnswers.Count > 0)
        {
            // If order does not matter, any listed piece is removed. If it does, only the head is
            // removed. For example, with live list [A, B], hitting B first leaves the list
            // unchanged, but B's hit count still rises.
            if (!puzzleAnswer.puzzlePiecesOrderMatters)
            {
                if (puzzleAnswerComponent.liveAnswers.Contains(puzzlePieceID))
                {
                    puzzleAnswerComponent.liveAnswers.Remove(puzzlePieceID);
                }
            }
            else if (puzzleAnswerComponent.liveAnswers[0] == puzzlePieceID)
            {
                puzzleAnswerComponent.liveAnswers.Remove(puzzlePieceID);
            }

            // Reset stands for both success and failure here; PuzzleResetHandler tells them apart
            // by whether the live list is empty.
            if (IsPuzzleAnswerPiecesExhausted(puzzleAnswer))
            {
                puzzleAnswerEntity.puzzleAnswerState.value = PuzzleAnswerState.Reset;
            }
        }
    }

    /// <summary>
    /// Returns the IPuzzlePiece component found on the piece entity's transform, or null if there
    /// is none.
    /// </summary>
    private IPuzzlePiece GetPuzzlePieceInterface(PuzzlePieceID puzzlePieceID)
    {
        var entity = Contexts.sharedInstance.game.GetEntityWithPuzzlePieceID(puzzlePieceID);
        if (puzzlePieceID != null)
        {
            Transform transform = entity.transform.value;
            if (transform.transform != null 
                && transform.TryGetComponent(out IPuzzlePiece puzzlePieceInterface))
            {
                return puzzlePieceInterface;
            }
        }

        return null;
    }

    private void FlagValidInteractionPuzzlePiece(PuzzlePieceID puzzlePieceID)
    {
        var interfacePP = GetPuzzlePieceInterface(puzzlePieceID);
        if (interfacePP != null)
        {
            interfacePP.ShowValid();
        }
    }

    /// <summary>
    /// Returns true when the answer should reset. With resetWithMultipleHits, that is as soon as
    /// any piece has been hit more than once. Otherwise it is when every piece present in the scene
    /// has been hit at least once; missing pieces are skipped. For example, counts [1, 1, 0] give
    /// false and [1, 2, 1] give true.
    /// </summary>
    private bool IsPuzzleAnswerPiecesExhausted(PuzzleAnswerData puzzleAnswer)
    {
        // All charcoals should only be able to interact once
        if (puzzleAnswer.resetWithMultipleHits)
        {
            foreach (var item in puzzleAnswer.GetAllPuzzleAnswerPuzzlePieceIDs())
            {
                var pieceEntity = Contexts.sharedInstance.game.GetEntityWithPuzzlePieceID(item);
                if (pieceEntity != null && pieceEntity.puzzlePieceInteractedCount.value > 1)
                {
                    return true;
                }
            }
        }

        // Check if all pieces are activated
        foreach (var item in puzzleAnswer.GetAllPuzzleAnswerPuzzlePieceIDs())
        {
            var pieceEntity = Contexts.sharedInstance.game.GetEntityWithPuzzlePieceID(item);
            if (pieceEntity != null && pieceEntity.puzzlePieceInteractedCount.value == 0)
            {
                return false;
            }
        }
        return true;
    }
}
