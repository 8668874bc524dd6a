/*
 * Maps nav mesh agent type names to ids and wraps NavMeshAgent destination setting with guards.
 * InitDictionary must run before FindAgentID, which otherwise reads a null dictionary; both sides
 * upper-case names, so lookups ignore case. Distance adds up a path's corner-to-corner lengths.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public static class NavMeshHelper
{
    private static Dictionary<string, int> navDictionary;

    public static void InitDictionary() {
        navDictionary = new Dictionary<string, int>();
        var count = NavMesh.GetSettingsCount();
        for (var i = 0; i < count; i++) {
            var id = NavMesh.GetSettingsByIndex(i)
                .agentTypeID;
            var name = NavMesh.GetSettingsNameFromID(id);
            // Add throws if two agent types share a name once upper-cased; calling InitDictionary
            // again replaces the whole map.
            navDictionary.Add(name.ToUpper(), id);
        }
    }
    

    public static int FindAgentID(string _name) {
        // An unknown name throws KeyNotFoundException instead of returning a default id.
        return navDictionary[_name.ToUpper()];
    }

    public static void SetMovementDestination(GameEntity e, Vector3 position)
    {
        var navMeshAgent = e.navMeshAgent.value;
        if (navMeshAgent == null || !navMeshAgent.enabled || !navMeshAgent.isOnNavMesh) return;
        
        //Optimization if we already at the position, don't calculate new path
        if ((position - e.transform.value.position).sqrMagnitude <
            navMeshAgent.stoppingDistance * navMeshAgent.stoppingDistance) {
            // Skipped when the squared distance is under the squared stopping distance: with
            // stoppingDistance 0.5, a point 0.4 away gives 0.16 < 0.25, and the current path is
            // kept.
            return;
        }

        // Stationary units never receive a destination, although the guards above still run for
        // them.
        if (e.unitConfig.value.movementType != MonsterMovementType.STATIONARY)
        {
            navMeshAgent.SetDestination(position);
        }
    }

    /// <summary>
    /// Unlike SetMovementDestination, this checks for the component first and skips the
    /// stopping-distance and movement-type checks.
    /// </summary>
    public static void SetDestination(GameEntity e, Vector3 position) {
        if (!e.hasNavMeshAgent) {
            return;
        }
        var navMeshAgent = e.navMeshAgent.value;
        if (navMeshAgent == null || !navMeshAgent.enabled || !navMeshAgent.isOnNavMesh) return;

        navMeshAgent.SetDestination(position);
    }

    public static float Distance(this NavMeshPath path) {
        // An empty or single-corner path has no segments, so its length is 0.
        if (path.corners.Length < 2) {
            return 0;
        }

        Vector3 previousCorner = path.corners[0];
        float lengthSoFar = 0.0f;
        // Example: corners (0,0,0), (3,0,0) and (3,4,0) give 3 + 4 = 7.
        for (int i = 1; i < path.corners.Length; i++) {
            Vector3 currentCorner = path.corners[i];
            lengthSoFar += Vector3.Distance(previousCorner, currentCorner);
            previousCorner = currentCorner;
        }

        return lengthSoFar;
    }
}
