/*
 * Game component holding a Unity NavMeshAgent in its value field.
 */
using Entitas;
using UnityEngine.AI;

[Game]
public class ShipPathAgent : IComponent
{
    public NavMeshAgent value;
}
