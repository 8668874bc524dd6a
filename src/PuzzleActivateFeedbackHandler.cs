/*
 * Starts the timed feedback for a puzzle answer once it stops being inactive: a looping timer
 * sound on the first piece that activated it, and one world UI object per piece of the answer. It
 * reacts to the Inactive flag being removed, which PuzzleInteractionHandler does when a valid
 * piece is hit. It skips answers whose data has no time limit. The sound is keyed by the initial
 * piece's id, which is the same id PuzzleFeedbackUpdateHandler uses to change its pitch every
 * frame.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using ProjectStar;

public class PuzzleActivateFeedbackHandler : ReactiveSystem<GameEntity>
{
    public PuzzleActivateFeedbackHandler(Contexts contexts) : base(contexts.game)
    {
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var entity in entities)
        {
            BeginDurationFeedbackEffects(entity);
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        // Inactive can also be removed from entities that are not puzzle answers; those are
        // dropped here.
        if (!entity.hasPuzzleAnswer)
        {
            return false;
        }

        // Do not run any effect on answers without duration
        var answer = entity.puzzleAnswer.puzzleAnswerData;
        if (answer != null && answer.infiniteTimeDuration) 
        {
            return false;
        }

        return true;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        // Collects an entity at the moment its Inactive flag is cleared, that is, when an answer
        // turns active.
        return context.CreateCollector(GameMatcher.Inactive.Removed());
    }

    private void BeginDurationFeedbackEffects(GameEntity puzzleAnswerEntity)
    {
        // Start the timer audio
        var initialActivatePuzzlePieceEntity = puzzleAnswerEntity.puzzleAnswer.initialActivatedPuzzlePiece;
        // Without a recorded first piece there is no entity to attach the timer sound to, so
        // neither the sound nor the UI is started.
        if (initialActivatePuzzlePieceEntity == null)
        {
            return;
        }

        var initialActivatePuzzlePieceID = initialActivatePuzzlePieceEntity.id.value;
        var soundData = GameConfig.Instance.audioConfig.puzzleTimer;
        // The sound loops until something stops it by id.
        Contexts.sharedInstance.audio.PlaySoundLooped(initialActivatePuzzlePieceID, soundData, default, float.PositiveInfinity);

        // Spawn UI
        foreach (var item in puzzleAnswerEntity.puzzleAnswer.puzzleAnswerData.GetAllPuzzleAnswerPuzzlePieceIDs())
        {
            var piece = Contexts.sharedInstance.game.GetEntityWithPuzzlePieceID(item);
            // Pieces listed in the answer data but not present in the current scene get no UI.
            if (piece != null)
            {
                SpawnWorldPuzzlePieceUI(puzzleAnswerEntity, piece);
            }
        }        
    }

    private void SpawnWorldPuzzlePieceUI(GameEntity puzzleAnswerEntity, GameEntity puzzlePieceEntity)
    {
        // If Spawn returns nothing, or the spawned object has no WorldPuzzlePieceUI, no UI is set
        // up and no error is raised.
        var instance = ProjectStar.GameObjectManager.Instance.Spawn("WorldPuzzlePieceUI");
        if (instance != null)
        {
            instance.TryGetComponent(out WorldPuzzlePieceUI worldPuzzlePieceUI);
            if (worldPuzzlePieceUI != null)
            {
                worldPuzzlePieceUI.Init(puzzleAnswerEntity, puzzlePieceEntity);
            }
        }
    }
}
