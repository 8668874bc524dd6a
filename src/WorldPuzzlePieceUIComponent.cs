/*
 * Links a WorldPuzzlePieceUI to a GUI entity; many entities may hold one.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using ProjectStar;

[GUI]
public class WorldPuzzlePieceUIComponent : IComponent
{
    public WorldPuzzlePieceUI value;
}
