/*
 * Brings the second player into the current scene when an AddPlayerEvent appears. It reuses an
 * existing second-player GameObject: it activates it, adds it to the camera target group,
 * refreshes its skin and copies player 1's just-spawned state. It then places it near player 1,
 * unless a pending scene change targets the default game start portal. Finally it sets the land or
 * water animation state and the water reflection.
 */
using Cinemachine;
using Entitas;
using Entitas.Unity;
using ProjectStar;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SpawnPlayerSystem : IExecuteSystem
{
    private readonly GameContext context;
    private readonly InputContext inputContext;
    private readonly ViewContext viewContext;
    private readonly WorldContext worldContext;
    IGroup<GameEntity> entities;

    public SpawnPlayerSystem(Contexts contexts)
    {
        context = contexts.game;
        viewContext = contexts.view;
        inputContext = contexts.input;
        worldContext = contexts.world;

        entities = context.GetGroup(GameMatcher.AnyOf(GameMatcher.AddPlayerEvent));
    }

    public void Execute()
    {
        // Without a scene controller the events stay in place and are handled on a later frame
        // once one exists.
        if (worldContext.sceneControllerEntity == null)
            return;
        
        foreach (var e in entities)
        {
            // Every event repeats the full setup on the same second-player object. The membership
            // check below keeps the camera group from getting it twice.
            CreateAndSpawnPlayer();
            e.isDestroyed = true;
        }
    }

    private void CreateAndSpawnPlayer()
    {
        SceneController activeSceneController = Contexts.sharedInstance.world.sceneController.value;

        if (activeSceneController)
        {
            //for now there's only one player can join
            //need to set up the correct player target group under different scenario
            CinemachineTargetGroup playerTargetGroup = Contexts.sharedInstance.view.cameraRoot.value.targetGroup;
            GameObject secondPlayer = Contexts.sharedInstance.game.secondPlayer.value;
            secondPlayer.SetActive(true);

            if (playerTargetGroup && playerTargetGroup.FindMember(secondPlayer.transform) == -1)
            {
                // Adds the second player to the Cinemachine target group with weight 1 and radius
                // 0.
                playerTargetGroup.AddMember(secondPlayer.transform, 1, 0);
            }

            var skin = secondPlayer.GetComponentInChildren<CharacterSkin>();
            var ssEnititas = secondPlayer.GetEntityLink().entity as GameEntity;
            skin.UpdateSkin(ssEnititas);
            skin.UpdateMaterial();
            ssEnititas.isJustSpawned = Contexts.sharedInstance.game.GetEntityWithPlayerId(0).isJustSpawned;

            float minimumDistanceFromP1 = AddressableSingletonScriptableObject<GameConfig>.Instance.player.minimumDistanceFromP1;

            var player1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);

            Vector3 spawnPos = player1.transform.value.position;

            if (player1.isInShip)
            {
                // While player 1 is in a ship, the spacing uses the ship exit minimum distance
                // instead of the usual minimum distance from player 1.
                minimumDistanceFromP1 = AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipExitMinDistance;
            }

            // The position is left as it is when the pending scene change goes to the default game
            // start portal.
            if (!(Contexts.sharedInstance.framework.hasChangeSceneCommand
                && Contexts.sharedInstance.framework.changeSceneCommand.info != null
                && Contexts.sharedInstance.framework.changeSceneCommand.info.targetPortal == AddressableSingletonScriptableObject<GameConfig>.Instance.scenePortalConfig.defaultGameStartPortal))
            {
                secondPlayer.transform.position = RespawnPlayersOrientationHelper.GetValidSpawnLocation(spawnPos, player1.characterController.value.radius * player1.transform.value.lossyScale.x, minimumDistanceFromP1);
            }

            // The land or water check uses whatever position the player ended up at.
            CheckSpawnState(ssEnititas);

            bool isCatReflection = activeSceneController.sceneData.sceneZoneVisualsData.showCatReflection;

            secondPlayer.GetComponent<PlayerBehaviour>().ToggleCatWaterReflection(isCatReflection);
        }
    }

    private void CheckSpawnState(GameEntity e)
    {
        if (RespawnPlayersOrientationHelper.CheckPlayerRespawnTouchesLand(e, e.transform.value.position))
        {
            //Add the player to the land
            e.isinWater = false;
            e.animator.value.SetBool(AnimatorHash.IsInWater, false);

            if (e.isJustSpawned)
            {
                e.animator.value.SetTrigger(AnimatorHash.JustSpawned);
                // Playing Start at normalized time 1 on layer 0 jumps straight to the end of that
                // state.
                e.animator.value.Play(AnimatorHash.Start, 0, 1);
            }
            else
            {
                e.animator.value.Play(AnimatorHash.IdleState, 0, 1);
            }
        }
        else
        {
            //Add the character to the water
            e.isinWater = true;
            // In water, the just-spawned flag and trigger are cleared so the spawn animation
            // cannot fire later.
            e.isJustSpawned = false;
            e.animator.value.ResetTrigger(AnimatorHash.JustSpawned);
            e.animator.value.SetBool(AnimatorHash.IsInWater, true);
        }
    }
}
