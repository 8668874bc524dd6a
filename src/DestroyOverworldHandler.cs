/*
 * Runs in the cleanup phase, after the frame's execute systems. For each destroy-overworld command
 * it tears down overworld state. It removes map icons, takes every player out of ship mode and
 * resets their animation and attachment state, marks the player ship for destruction, destroys
 * chests without an ID, unblocks ship entry, deactivates the world map marker with index 0, clears
 * the quest checkpoint table, and finally destroys the command.
 */
using UnityEngine;
using Entitas;
using UnityEngine.SceneManagement;
using Gardaro;

/// Cleation of all overworld related behavior when exiting overworld
public class DestroyOverworldHandler : ICleanupSystem {
    IGroup<WorldEntity> commandEntities;
    IGroup<GameEntity> chestEntities;
    public DestroyOverworldHandler(Contexts contexts) {
        this.commandEntities = contexts.world.GetGroup(WorldMatcher.AnyOf(WorldMatcher.DestroyOverworldCommand));
        this.chestEntities = contexts.game.GetGroup(GameMatcher.Chest);
    }
    public void Cleanup() {
        foreach(var entity in this.commandEntities) {
            // map
            MapIconHandler.DestroyAllMapIcons();
            // player
            for (int i = 0; i < SingletonMonoBehaviour<ControllerManager>.Instance.playerNum; i++)
            {
                // Player ids run from 0 to playerNum - 1; an id with no entity is skipped.
                var player = Contexts.sharedInstance.game.GetEntityWithPlayerId(i);
                if (player != null)
                {
                    // The in-water flag is cleared only for players who were aboard the ship.
                    if (player.isInShip)
                    {
                        player.isinWater = false;
                    }
                    player.animationFlags.value = AnimationFlags.None;
                    player.isInShip = false;
                    if (player.hasTransitioning)
                    {
                        player.RemoveTransitioning();
                    }
                    // The animator is set back to its active state after the ship-related flags
                    // are cleared.
                    player.animator.value.SetBool(AnimatorHash.IsActive, true);
                    if (player.hasShipReference)
                        player.RemoveShipReference();
                    if (player.hasPositionAttach)
                        player.RemovePositionAttach();
                    // The gun is force-reloaded as players leave the overworld.
                    GunReloadHandler.ForceReload(player);
                }
            }
            var playerShip = Contexts.sharedInstance.game.playerShipEntity;
            if (playerShip != null)
            {
                if (playerShip.hasTransform)
                {
                    if (playerShip.transform.value != null)
                    {
                        var playerBehaviour = playerShip.transform.value.GetComponent<PlayerShipBehaviour>();
                        if (playerBehaviour != null)
                        {
                            // Particles are stopped and cleared, not just paused, so no leftover
                            // effect stays visible after the ship is gone.
                            playerBehaviour.killedParticles.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
                        }
                    } 
                }
                playerShip.transform.value.gameObject.MarkEntityDestroy();
            }
            //Chest
            foreach (var chest in chestEntities) {
                // Only chests whose GetChestID returns null are destroyed; chests with an ID are
                // kept.
                if (chest.chest.value.GetChestID() == null) {
                    chest.isDestroyed = true;
                }
            }
            Contexts.sharedInstance.game.isShipEnterBlocked = false;
            
            var gameEntity = Contexts.sharedInstance.game.GetEntityWithMapMarkerWorldIndex(0);
            if (gameEntity != null) {
                gameEntity.mapMarkerWorld.value.Deactivate();
            }
            
            // The quest checkpoint table is emptied so nothing from this overworld session carries
            // over.
            AddressableSingletonScriptableObject<QuestCheckpointDatabase>.Instance.questCheckpointTable.Clear();
            entity.isDestroyed = true;
        }
    }
}
