using Entitas;
using Entitas.CodeGeneration.Attributes;

/// <summary>
/// Not unique: one UI per puzzle piece.
/// </summary>
[GUI]
public class WorldPuzzlePieceUIComponent : IComponent
{
    public WorldPuzzlePieceUI value;
}
