using Entitas;
using ProjectStar.Triggers;
using UnityEngine;

/// <summary>
/// Holds a Trigger for an AI entity.
/// </summary>
[AI]
public class TriggerComponent : IComponent
{
    public Trigger value;
}
