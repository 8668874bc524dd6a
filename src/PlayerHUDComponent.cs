/*
 * Holds the PlayerUICanvasBehaviour on the one GUI entity allowed to carry it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI]
[Unique]
public class PlayerHUDComponent : IComponent
{
    public PlayerUICanvasBehaviour value;
}
