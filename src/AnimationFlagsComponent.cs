using Entitas;

/// <summary>
/// Restrictions the current animation state puts on the entity.
/// </summary>
[Game]
public class AnimationFlagsComponent : IComponent
{
    public AnimationFlags value;
}
