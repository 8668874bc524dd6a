/*
 * Drives the two-player camera each frame. It looks up players 0 and 1 and pops a held camera
 * offset once a transition to a non-game scene reaches its intro end. It eases a wall depth while
 * either player is in a ship, reweights the Cinemachine target group by the players' Z gap, and
 * with two or more players reads a base fog amount from the scene. Without a second player that
 * has a transform, only the offset bookkeeping runs.
 */
using Cinemachine;
using Entitas;
using UnityEngine;
using UnityEngine.Events;
using Gardaro;

public class PlayerZoomCamera : IExecuteSystem
{
    private GameEntity P1;
    private GameEntity P2;
    private static CameraOffsetStackInfo stackInfo;
    /// <summary>
    /// Set when a change to a non-game scene is seen while an offset entry is held, and cleared by
    /// a change to a game scene.
    /// </summary>
    private bool exitToMain = false;

    private float baseFloatAmount;

    /// <summary>
    /// Half of the configured maximum invisible wall height; static, so every instance shares and
    /// changes the same value.
    /// </summary>
    private static float wallDepth;
    public PlayerZoomCamera(Contexts contexts)
    {
        wallDepth = AddressableSingletonScriptableObject<GameConfig>.Instance.player.maxInvisibleWallSize.y * 0.5f;
        Debug.Log("start wall depth  "+ wallDepth);
        baseFloatAmount = 0f;
    }
    
    public void Execute()
    {
        P1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
        P2 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);   
        
        if (Contexts.sharedInstance.framework.sceneCommandOwnerEntity.hasSceneChangeStatus && Contexts.sharedInstance.framework.sceneCommandOwnerEntity.sceneChangeStatus.status == SceneChangeStatus.TransitIntroEnd && exitToMain)
        {
            Contexts.sharedInstance.view.cameraStacks.offsetStack.Pop(stackInfo);
            CameraHelper.RefreshCameraOffset();
            
            stackInfo = null;
        }

        if (Contexts.sharedInstance.framework.hasChangeSceneCommand)
        {
            if (!Contexts.sharedInstance.framework.changeSceneCommand.info.targetSceneData.isGameScene)
            {
                if (stackInfo != null)
                {
                    exitToMain = true;
                }
            }
            else
            {
                exitToMain = false;
            }
        }

        if (P2 == null || !P2.hasTransform)
        {
            return;
        }

        // P1 is read without a null check, so a second player implies a first. Depth grows 0.1 per
        // frame to a cap of 35 while in a ship and shrinks 0.5 per frame back to the base: with a
        // base of 10, the climb takes 250 frames and the return 50.
        if (P1.isInShip || P2.isInShip)
        {
            if (wallDepth < 35f)
            {
                wallDepth += 0.1f;
            }
            else
            {
                wallDepth = 35f;
            }
        }
        else if (wallDepth > AddressableSingletonScriptableObject<GameConfig>.Instance.player.maxInvisibleWallSize.y * 0.5f)
        {
            wallDepth -= 0.5f;;
        }
        else
        {
            wallDepth = AddressableSingletonScriptableObject<GameConfig>.Instance.player.maxInvisibleWallSize.y * 0.5f;
        }
        UpdateTargetGroupWeights(P1, P2);

        if (ControllerManager.Instance.playerNum < 2)
        {
            return;
        }
        
        // Zero or less means the fog amount is not known yet, so the lookup repeats each frame
        // until a scene controller is present; a missing "FogAmount" key falls back to 4.
        if (baseFloatAmount <= 0)
        {
            if (!Contexts.sharedInstance.world.hasSceneController)
            {
                return;;
            }
            SceneController target = Contexts.sharedInstance.world.sceneController.value;
            if (target && !target.sceneData.sceneZoneVisualsData.floatTable.TryGetValue(
                    "FogAmount", out baseFloatAmount))
            {
                baseFloatAmount = 4;
            }
        }
    }

    private static void UpdateTargetGroupWeights(GameEntity P1, GameEntity P2)
    {
        float distanceZ = Mathf.Abs(P2.transform.value.position.z - P1.transform.value.position.z);
        
        CinemachineTargetGroup group = Contexts.sharedInstance.view.cameraRoot.value.targetGroup;
        CinemachineTransposer transposer = Contexts.sharedInstance.view.cameraRoot.value.transposer;
        
        Vector3 leftOffset = transposer.m_FollowOffset;
        Vector3 rightOffset = transposer.m_FollowOffset;
        int player1Index = group.FindMember(P1.transform.value);
        int player2Index = group.FindMember(P2.transform.value);

        if (player2Index < 0)
        {
            return;
        } 
        // The Z gap is capped at 19, and the player with the smaller Z gets weight 1 + gap/20
        // while the other gets 1: a gap of 10 gives 1.5, and the cap gives at most 1.95.
        if (distanceZ > 19)
        {
            distanceZ = 19;
        }
        if (P2.transform.value.position.z < P1.transform.value.position.z)
        {
            group.m_Targets[player2Index].weight = 1 + distanceZ / 20;
            group.m_Targets[player1Index].weight = 1f;
        }
        else
        {
            group.m_Targets[player1Index].weight = 1 + distanceZ / 20;
            group.m_Targets[player2Index].weight = 1f;
        }
    }
    
    public static void SetMultiplayerCameraOffsetInfo()
    {
    }
    
    public static void SetMultiplayerCameraOffsetInfo(GameEntity P1, GameEntity P2)
    {
    }
}
