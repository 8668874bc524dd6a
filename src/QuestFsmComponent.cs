using Entitas;
using HutongGames.PlayMaker;

[Game]
public class QuestFsmComponent : IComponent {
    /// <summary>
    /// A reference to the PlayMaker FSM that drives the quest.
    /// </summary>
    public PlayMakerFSM value;
}

//remove following component if wants to stop FSM Update() every framem do so via testcase.
[Game]
public class QuestFsmUpdateEveryFrameComponent : IComponent {}

/// <summary>
/// Requests an update on this frame only.
/// </summary>
[Game]
public class QuestFsmUpdateThisFrameComponent : IComponent {}

/// <summary>
/// Requests an update on the following frame.
/// </summary>
[Game]
public class QuestFsmUpdateNextFrameComponent : IComponent {}
