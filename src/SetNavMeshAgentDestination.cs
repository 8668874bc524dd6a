/*
 * Sends the agent toward the destination's current position when Invoke is called.
 */
using UnityEngine;
using UnityEngine.AI;

public class SetNavMeshAgentDestination : MonoBehaviour
{
    public NavMeshAgent agent;
    public Transform destination;

    void Invoke()
    {
        agent.SetDestination(destination.position);
    }
}
