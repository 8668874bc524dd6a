/*
 * Holds the PlayerShipHealthUIBehaviour on the one GUI entity allowed to carry it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI]
[Unique]
public class PlayerShipHealthUIComponent : IComponent
{
    public PlayerShipHealthUIBehaviour value;
}
