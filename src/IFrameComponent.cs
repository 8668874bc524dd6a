/*
 * Game components for invulnerability frames: a configured duration and a remaining duration.
 */
using Entitas;

[Game]
public class OnHitIFrameDataComponent : IComponent {
    public float iFrameDuration;
}

[Game]
public class IFrameComponent : IComponent {
    public float durationRemaining;
}
