/*
 * Moves one player to a point on the current or destination portal of the pending scene change,
 * either instantly or by walking. For walking, Play hands control from the CharacterController to
 * a NavMeshAgent and registers it on the entity. GetDuration estimates the travel time so the
 * surrounding sequence waits long enough, and PlayComplete hands control back. GetTargetPos is
 * shared by Play and GetDuration, so both read the same portal data from changeSceneCommand.
 */
using System;
using UnityEngine;
using UnityEngine.AI;

[System.Serializable]
public class MovePlayerToPortal : ScreenEffectBase
{
    /// <summary>
    /// Enter values read currPortal and Exit values read targetPortal of changeSceneCommand. Origin
    /// puts both players on the portal origin, while SpawnPt asks RespawnPlayersOrientationHelper
    /// for one point per player.
    /// </summary>
    public enum PortalLocationInfo
    {
        EnterOrigin,
        EnterSpawnPt,
        ExitOrigin,
        ExitSpawnPt
    };
    
    [Tooltip("if true, player's position is set right away")]
    public bool snapPosition;
    
    [Tooltip("target location is at the origin of portal or spawn pt (those colored balls)")]
    public PortalLocationInfo locationInfo;
    
    /// <summary>
    /// 0 selects the first position from GetTargetPos; any other value selects the second.
    /// </summary>
    public int targetPlayerID;

    public override void Play(Action completionCallback)
    {
        Debug.Log("Move Player To Portal");
        PortalID currPortal = Contexts.sharedInstance.framework.changeSceneCommand.info.currPortal;
        GameEntity playerEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(targetPlayerID);
        GetTargetPos(out Vector3 P1Pos, out Vector3 P2Pos);
        Vector3 targetPos = targetPlayerID == 0 ? P1Pos : P2Pos; 
        // Height is flattened to 0 before either branch uses the position.
        targetPos.y = 0;
        
        if (!snapPosition)
        {
            // swap to NavMeshAgent
            NavMeshAgent agent = playerEntity.transform.value.GetComponent<NavMeshAgent>();
            agent.enabled = true;
            // Adding the NavMeshAgent component marks the entity, so MoveCharacterCompleted later
            // knows which players to restore.
            playerEntity.AddNavMeshAgent(agent);
            // The CharacterController is turned off while the agent steers, so the two don't both
            // drive the transform.
            playerEntity.characterController.value.enabled = false;
            targetPos.y = 0;
            agent.SetDestination(targetPos);
            playerEntity.isMoving = true;
        }
        else
        {
            // Snapping moves the transform directly and leaves the CharacterController enabled, so
            // PlayComplete has nothing to undo.
            playerEntity.transform.value.position = targetPos;
        }
    }

    public override float GetDuration()
    {
        if (!snapPosition)
        {
            GetTargetPos(out Vector3 P1Pos, out Vector3 P2Pos);
            Vector3 targetPos = targetPlayerID == 0 ? P1Pos : P2Pos;

            GameEntity playerEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(targetPlayerID);
            NavMeshAgent agent = playerEntity.transform.value.GetComponent<NavMeshAgent>();

            // Straight-line distance, not path length: 6 units at agent speed 3 gives 2 seconds.
            // Detours around obstacles are not counted.
            float playerToTargetDistance = (targetPos - playerEntity.transform.value.position).magnitude;

            return playerToTargetDistance / agent.speed;
        }
        else
        {
            return 0;
        }
    }

    public override void PlayComplete()
    {
        if (!snapPosition)
        {
            MoveCharacterCompleted();
        }
    }
    
    /// <summary>
    /// Restores every player that carries a NavMeshAgent component from Play, not only the
    /// target.
    /// </summary>
    void MoveCharacterCompleted()
    {
        // disable all navMeshAgents
        Debug.Log("Move Player To Portal Completed");

        // Walks ids 0 to playerNum-1 and skips any entity without the component, so snapped
        // players are untouched.
        for (int i = 0; i < ControllerManager.Instance.playerNum; i++)
        {
            GameEntity playerEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(i);
            if (!playerEntity.hasNavMeshAgent)
            {
                continue;
            }
            UnityEngine.AI.NavMeshAgent agent = playerEntity.navMeshAgent.value;
            agent.enabled = false;
            playerEntity.characterController.value.enabled = true;

            // disable components for agent to navAgent
            agent.enabled = false;
            playerEntity.RemoveNavMeshAgent();

            playerEntity.isMoving = false;
        }
    }
    
    void GetTargetPos(out Vector3 P1Pos, out Vector3 P2Pos)
    {
        // Both positions start at the world origin and keep it if no case matches locationInfo.
        P1Pos = new Vector3(0, 0, 0);
        P2Pos = new Vector3(0, 0, 0);
        
        PortalID currPortal = Contexts.sharedInstance.framework.changeSceneCommand.info.currPortal;
        PortalID targetPortal = Contexts.sharedInstance.framework.changeSceneCommand.info.targetPortal;

        int playerNum = ControllerManager.Instance.playerNum;

        switch (locationInfo)
        {
            case PortalLocationInfo.EnterOrigin:
                P1Pos = currPortal.origin;
                P2Pos = currPortal.origin;
                break;
            case PortalLocationInfo.EnterSpawnPt:
                RespawnPlayersOrientationHelper.CalculateSpawnPos(currPortal, playerNum, out P1Pos, out P2Pos);
                break;
            case PortalLocationInfo.ExitOrigin:
                P1Pos = targetPortal.origin;
                P2Pos = targetPortal.origin;
                break;
            case PortalLocationInfo.ExitSpawnPt:
                RespawnPlayersOrientationHelper.CalculateSpawnPos(targetPortal, playerNum, out P1Pos, out P2Pos);
                break;
        }
    }
}
