/*
 * Puzzle answer components: answer data indexed so one entity holds each, a list of live answers,
 * an initial activated piece, a state value, and a completion event that references the answer
 * entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;

[Game]
public class PuzzleAnswerComponent : IComponent {
    [PrimaryEntityIndex]
    public PuzzleAnswerData puzzleAnswerData;

    /// <summary>
    /// Starts as an empty list when constructed, not null.
    /// </summary>
    public List<PuzzlePieceID> liveAnswers = new List<PuzzlePieceID>();

    /// <summary>
    /// Null until a first piece is recorded.
    /// </summary>
    public GameEntity initialActivatedPuzzlePiece = null;
}

[Game]
public class PuzzleAnswerStateComponent : IComponent {
    public PuzzleAnswerState value;
}

[Game]
public class PuzzleAnswerCompletedEventComponent : IComponent {
    public GameEntity puzzleAnswerEntity;
}
