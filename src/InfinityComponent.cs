/*
 * A fieldless Game flag plus a unique timer holding remaining seconds, total seconds and a paused
 * switch.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class InfinityComponent : IComponent { }

//endless timer related component
[Game]
[Unique]
public class InfinityTowerTimerComponent : IComponent {
    public float secondsRemaining;
    public float secondsTotal;
    public bool paused;
}
