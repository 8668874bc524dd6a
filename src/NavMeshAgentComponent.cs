/*
 * Links a Game entity to a Unity NavMeshAgent reference.
 */
using UnityEngine;
using UnityEngine.AI;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class NavMeshAgentComponent : IComponent {
    public NavMeshAgent value;
}
