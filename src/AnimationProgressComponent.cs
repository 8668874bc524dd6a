/*
 * Game component storing one float animation progress value per entity.
 */
using Entitas;

[Game]
public class AnimationProgressComponent : IComponent
{
    public float value;
}
