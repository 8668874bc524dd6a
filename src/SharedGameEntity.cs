using System;
using BehaviorDesigner.Runtime;

[Serializable]
public class SharedGameEntity : SharedVariable<GameEntity>
{
    /// <summary>
    /// Lets a GameEntity be assigned directly wherever a behaviour tree shared variable is
    /// expected.
    /// </summary>
    public static implicit operator SharedGameEntity(GameEntity value) { return new SharedGameEntity { Value = value }; }
}
