using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
[Unique]
//The entity that can perform the interaction portion of the level's objective
public class ObjectiveInteractorComponent : IComponent {
    public GameEntity value;
}
