using Entitas;
using Entitas.CodeGeneration.Attributes;

//This component is a one-off for level restart... it is entirely too confined to be useful for anything else
[Game]
public class PlayerVicinityComponent : IComponent {
    public int playerID;
    /// <summary>
    /// EntityIndex, not primary, so many entities can point at the same value.
    /// </summary>
    [EntityIndex]
    public GameEntity value;
}
