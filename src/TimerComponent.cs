/*
 * Component shared by the Game, World and GUI contexts storing an elapsed float.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, World, GUI]
public class TimerComponent : IComponent
{
    public float elapsed;
}
