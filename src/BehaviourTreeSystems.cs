/*
 * Feature that sets up the behaviour tree manager once, then ticks combat trees and after them
 * general trees, in that order, each cycle.
 */
using Entitas;
using Gardaro;
using BehaviorDesigner.Runtime;
using ProjectStar;
using UnityEngine;

public sealed class BehaviourTreeSystems : Feature
{
    
    public BehaviourTreeSystems(Contexts contexts)
    {
        Add (new InitializeBehaviourTreeSystems (contexts));
        Add (new TickCombatBehaviourTree (contexts));
        Add (new TickBehaviourTree (contexts));
    }
}
