/*
 * Nudges running monsters that appear to be stuck. For each monster with a NavMeshAgent whose
 * visuals are not culled and whose animator reports IsRunning, it compares the current position
 * with the first stored position history entry. If it has barely moved and a raycast toward the
 * destination hits another object on layer 7 within two agent radii, its destination is moved.
 * Otherwise the stored position is updated to the current one.
 */
using Entitas;
using UnityEngine;
using System.Collections.Generic;
using ProjectStar;

public class ResolveMonsterMovement : IExecuteSystem, ISystem
{
    private readonly GameContext gameContext;
    private readonly IGroup<GameEntity> entities;
    private readonly List<GameEntity> workingSet = new List<GameEntity>();

    public ResolveMonsterMovement(Contexts contexts)
    {
        this.gameContext = contexts.game;
        this.entities = contexts.game.GetGroup(GameMatcher.AllOf(
            GameMatcher.NavMeshAgent, 
            GameMatcher.Monster).NoneOf(
            GameMatcher.CulledVisuals));
    }

    public void Execute()
    {
        foreach (var entity in this.entities)
        {
            if (entity.animator.value.GetBool("IsRunning"))
            {
                // detects to see if npc is stuck
                if (Vector3.SqrMagnitude(entity.transform.value.position - entity.positionHistory.value[0]) < 0.005f)
                {
                    RaycastHit hit;
                    // Only layer 7 is tested by the raycast.
                    int mask = 1 << 7;

                    Vector3 direction = (entity.navMeshAgent.value.destination - entity.transform.value.position).normalized;

                    /*check if npc is destination or if theres a box*/
                    if (Physics.Raycast(entity.transform.value.position, direction, out hit, entity.navMeshAgent.value.radius * 2.0f, mask))
                    {
                        // A hit on the monster's own transform does not count as a blocker.
                        if (entity.transform.value != hit.transform)
                        {
                            // Rotating the unit direction 45° about the vertical axis and adding
                            // it to the position gives a new destination one unit away. For
                            // example, a direction of (0, 0, 1) becomes an offset of about (0.71,
                            // 0, 0.71).
                            entity.navMeshAgent.value.destination = Quaternion.Euler(0, 45, 0) * direction + entity.transform.value.position;
                        }
                    }
                }
                else
                {
                    // The stored position only moves forward while the monster is progressing, so
                    // a stuck monster keeps being compared against the same point.
                    entity.positionHistory.value[0] = entity.transform.value.position;
                }
            }
        }
    }
}
