/*
 * PuzzlePieceID as a primary index key, so one entity per ID.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class PuzzlePieceIDComponent : IComponent {
    [PrimaryEntityIndex]
    public PuzzlePieceID value;
}
