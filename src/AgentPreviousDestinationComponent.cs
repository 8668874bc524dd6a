using Entitas;
using UnityEngine;

/// <summary>
/// Position stored as the agent's earlier destination.
/// </summary>
[Game]
public class AgentPreviousDestinationComponent : IComponent
{
    public Vector3 value;
}
