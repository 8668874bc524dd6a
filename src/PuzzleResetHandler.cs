/*
 * Resolves puzzle answers that reach the Reset state and handles forced resets. Each frame, an
 * input-stack change away from the World state, outside the inventory and cutscenes, pushes every
 * Activated answer to Reset. Every active answer in Reset is then resolved. An empty live list
 * raises a PuzzleAnswerCompletedEvent; non-repeatable completions become Completed and the rest
 * return to Idle. In every case the answer goes Inactive, ResetPuzzle runs, and its timer sounds
 * and world UIs are shut down. At most one reset sound plays per frame, and none when the reset
 * was forced or the game is over.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using ProjectStar;

public class PuzzleResetHandler : IExecuteSystem, ISystem
{
    private readonly IGroup<GameEntity> puzzleAnswerEntities;
    private readonly IGroup<InputEntity> inputStackChangedEntities;
    private readonly IGroup<GameEntity> restTriggeredEventEntities;
    /// <summary>
    /// GetEntities copies the group into this list. That matters because setting isInactive inside
    /// the loop removes the entity from the group being walked.
    /// </summary>
    private readonly List<GameEntity> buffer = new List<GameEntity>(16);

    public PuzzleResetHandler(Contexts contexts)
    {
        this.puzzleAnswerEntities = contexts.game.GetGroup(GameMatcher.AllOf(
            GameMatcher.PuzzleAnswer,
            GameMatcher.PuzzleAnswerState).NoneOf(GameMatcher.Inactive));
        this.inputStackChangedEntities = contexts.input.GetGroup(InputMatcher.InputStackUpdatedEvent);
        this.restTriggeredEventEntities = contexts.game.GetGroup(GameMatcher.RestTriggeredEvent);
    }

    public void Execute()
    {
        bool resetSoundTrigggered = false;
        bool forceResetTrigggered = false;

        // Force reset ALL puzzles currently activated if user opens inventory
        foreach (var e in this.inputStackChangedEntities)
        {
            // Any new input state other than World forces a reset, except while gUI has an
            // inventory user or the game is in a cutscene.
            if (e.inputStackUpdatedEvent.curr != InputState.World && 
                !Contexts.sharedInstance.gUI.hasInventoryUser && 
                !Contexts.sharedInstance.game.isInCutscene)
            {
                ForceResetAllActivatePuzzleAnswers(out forceResetTrigggered);
            }
        }

        // Execute any answers in reset state
        foreach (var puzzleAnswersEntities in this.puzzleAnswerEntities.GetEntities(this.buffer))
        {
            if (puzzleAnswersEntities.puzzleAnswerState.value == PuzzleAnswerState.Reset)
            {
                ProcessCompletedPuzzleAnswer(puzzleAnswersEntities);
                Restart(puzzleAnswersEntities);

                // Only play sound if any one of the puzzle answer resets. Make sure not X thousand sounds play simultaneously.
                resetSoundTrigggered = puzzleAnswersEntities.puzzleAnswerState.value != PuzzleAnswerState.Completed;
            }
        }

        if (resetSoundTrigggered && !forceResetTrigggered && !Contexts.sharedInstance.framework.isGameOver)
        {
            Contexts.sharedInstance.audio.PlaySound(
            GameConfig.Instance.audioConfig.puzzleReset, default, float.PositiveInfinity);
        }
    }

    /// <summary>
    /// Only Activated answers move to Reset; the out flag tells Execute whether any did.
    /// </summary>
    private void ForceResetAllActivatePuzzleAnswers(out bool forceResetTrigggered)
    {
        forceResetTrigggered = false;

        // Reset any active puzzles
        foreach (var item in this.puzzleAnswerEntities)
        {
            if (item.puzzleAnswerState.value == PuzzleAnswerState.Activated)
            {
                item.puzzleAnswerState.value = PuzzleAnswerState.Reset;
                forceResetTrigggered = true;
            }
        }
    }

    /// <summary>
    /// Also tears down the feedback that PuzzleActivateFeedbackHandler started.
    /// </summary>
    private void Restart(GameEntity puzzleAnswerEntity)
    {
        if (puzzleAnswerEntity == null 
            || !puzzleAnswerEntity.hasPuzzleAnswer 
            || puzzleAnswerEntity.puzzleAnswer == null)
        {
            return;
        }

        // PuzzleHelper.ResetPuzzle(true, …) is called again on this answer once for every shared
        // piece and every overlapping Activated answer. For example, two shared pieces with one
        // overlapping answer give two extra calls.
        foreach (var item in puzzleAnswerEntity.puzzleAnswer.puzzleAnswerData.GetAllPuzzleAnswerPuzzlePieceIDs())
        {
            // If any other activated puzzle shares a puzzle piece with the reset entity, reset the puzzle again
            foreach (var activePuzzleAnswer in this.puzzleAnswerEntities)
            {
                if (activePuzzleAnswer != puzzleAnswerEntity && activePuzzleAnswer.puzzleAnswerState.value == PuzzleAnswerState.Activated)
                {
                    if (activePuzzleAnswer.puzzleAnswer.puzzleAnswerData.IsPuzzlePieceValidEntry(item))
                    {
                        PuzzleHelper.ResetPuzzle(true, puzzleAnswerEntity);
                    }
                }
            }
        }

        // Kill any running audio watchers
        ShutdownDurationFeedbackAudio(puzzleAnswerEntity);
        ShutdownDurationUIFeedback(puzzleAnswerEntity);
    }

    /// <summary>
    /// Hides every world piece UI that this answer owns.
    /// </summary>
    private void ShutdownDurationUIFeedback(GameEntity puzzleAnswerEntity)
    {
        foreach (var ui in Contexts.sharedInstance.gUI.GetEntitiesWithWorldPuzzlePieceUIOwner(puzzleAnswerEntity))
        {
            ui.worldPuzzlePieceUI.value.Hide();
        }
    }

    /// <summary>
    /// Stops the timer sound keyed to each piece still in the live list; pieces missing from the
    /// scene are skipped.
    /// </summary>
    private void ShutdownDurationFeedbackAudio(GameEntity puzzleAnswerEntity)
    {
        var soundData = GameConfig.Instance.audioConfig.puzzleTimer;
        foreach (var item in puzzleAnswerEntity.puzzleAnswer.liveAnswers)
        {
            var currPiece = Contexts.sharedInstance.game.GetEntityWithPuzzlePieceID(item);
            if (currPiece != null)
            {
                Contexts.sharedInstance.audio.StopSound(currPiece.id.value, soundData, 0.5f);
            }
        }
    }

    /// <summary>
    /// Completion means every live piece was consumed. The event is raised for repeatable answers
    /// too, so PuzzleCompletionHandler awards their loot each time they complete.
    /// </summary>
    private void ProcessCompletedPuzzleAnswer(GameEntity puzzleAnswerEntity)
    {
        var completed = puzzleAnswerEntity.puzzleAnswer.liveAnswers.Count == 0;
        if (completed)
        {
            Contexts.sharedInstance.game.CreateEntity().AddPuzzleAnswerCompletedEvent(puzzleAnswerEntity);
        }

        // Non-repeatable completions become Completed, lose their timer component and have their
        // live list cleared. Every other outcome, whether a failure or a repeatable success, goes
        // back to Idle.
        if (completed && !puzzleAnswerEntity.puzzleAnswer.puzzleAnswerData.repeatable)
        {
            puzzleAnswerEntity.puzzleAnswerState.value = PuzzleAnswerState.Completed;
            puzzleAnswerEntity.isInactive = true;
            PuzzleHelper.ResetPuzzle(true, puzzleAnswerEntity);

            if (puzzleAnswerEntity.hasTimerCallback)
            {
                puzzleAnswerEntity.RemoveTimerCallback();
            }

            puzzleAnswerEntity.puzzleAnswer.liveAnswers.Clear();
        }
        else
        {
            puzzleAnswerEntity.puzzleAnswerState.value = PuzzleAnswerState.Idle;
            puzzleAnswerEntity.isInactive = true;
            PuzzleHelper.ResetPuzzle(true, puzzleAnswerEntity);
        }
    }
}
