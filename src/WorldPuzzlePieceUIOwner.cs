/*
 * Links a puzzle piece to its answer entity; the index finds all pieces per answer.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI]
public class WorldPuzzlePieceUIOwner : IComponent
{
    [EntityIndex] public GameEntity puzzleAnswerEntity;
    public GameEntity puzzlePieceEntity;
}
