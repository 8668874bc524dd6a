/*
 * Resets activated puzzle answers that the player has walked away from. It reacts whenever any
 * PlayerVicinity component is removed, using that only as a signal and not the collected entities
 * themselves. Every Activated answer with no piece that still has a PlayerVicinity entity
 * referring to it is set to Reset for PuzzleResetHandler to resolve.
 */
using Entitas;
using ProjectStar;

/// <summary>
/// Handle when player moves away to another Puzzle... reset it
/// </summary>
public class PuzzleVicinityHandler : ReactiveSystem<GameEntity>
{
    private readonly IGroup<GameEntity> puzzleAnswerEntities;

    public PuzzleVicinityHandler(Contexts contexts) : base(contexts.game)
    {
        this.puzzleAnswerEntities = contexts.game.GetGroup(GameMatcher.AllOf(
            GameMatcher.PuzzleAnswer,
            GameMatcher.PuzzleAnswerState));
    }

    protected override void Execute(System.Collections.Generic.List<GameEntity> entities)
    {
        var game = Contexts.sharedInstance.game;

        foreach (var item in this.puzzleAnswerEntities)
        {
            if (item.puzzleAnswerState.value == PuzzleAnswerState.Activated)
            {
                var resetPuzzle = true;
                foreach (var piece in item.puzzleAnswer.puzzleAnswerData.GetAllPuzzleAnswerPuzzlePieceIDs())
                {
                    var pieceEntity = game.GetEntityWithPuzzlePieceID(piece);
                    // Looks up entities whose PlayerVicinity value is this piece; a single match
                    // keeps the whole answer active.
                    var playerVicinity = game.GetEntitiesWithPlayerVicinity(pieceEntity);
                    if (playerVicinity.Count > 0)
                    {
                         resetPuzzle = false;
                         break;
                    }
                }

                if (resetPuzzle)
                {
                    item.puzzleAnswerState.value = PuzzleAnswerState.Reset;
                }
            }
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        return true;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.PlayerVicinity.Removed());
    }
}
