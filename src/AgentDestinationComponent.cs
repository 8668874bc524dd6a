using Entitas;
using UnityEngine;

/// <summary>
/// Destination the navigation agent was sent to; CanAttack compares it with the agent's own
/// destination.
/// </summary>
[Game]
public class AgentDestinationComponent : IComponent
{
    public Vector3 value;
}
