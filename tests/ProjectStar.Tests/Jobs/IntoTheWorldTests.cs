using System.Collections.Generic;
using System.IO;
using System.Linq;
using Gardaro.ProjectStar;
using ProjectStar;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace ProjectStar.Tests.Jobs
{
    /// <summary>
    /// Into the world: the title's start-game path, instance portals, back to the title. The game scenes are not written,
    /// so each one gets, when it loads, the root objects it holds: its SceneController with its SceneData and its portals.
    /// </summary>
    public class IntoTheWorldTests
    {
        static GameConfig Config => GameConfig.Instance;
        /// <summary>
        /// Portals are looked up by guid in InstancePortalDatabase.
        /// </summary>
        static PortalID Portal(string guid) => InstancePortalDatabase.Instance.GetEntry(guid);

        /// <summary>The overworld holds the game's start portal and a dungeon's entrance; the dungeon its exit portal and, on
        /// the way in from it, an autosave zone that saves at that portal. Where they stand is where SaveStoneDatabase has them.</summary>
        static void HoldSceneObjects(Scene scene, LoadSceneMode mode)
        {
            // Only these three scene names get objects; any other scene loads as it is.
            if (scene.name == "MainOverworld")
            {
                var controller = SceneControllerRoot(scene, Config.scenePortalConfig.overworldSceneData);
                // The start portal has no destination: it is only a place to spawn at.
                PortalObject(controller, Config.scenePortalConfig.defaultGameStartPortal, null, Vector3.zero, false);
                // The entrance stands at x 40 and leads to the dungeon's exit portal.
                PortalObject(controller, Portal("portal-dungeon-entrance"), Portal("portal-dungeon-exit"), new Vector3(40, 0, 0), false);
                controller.SetActive(true);
            }
            else if (scene.name == "Title")
            {
                var root = SceneRoot(scene, "TitleScreen");
                root.AddComponent<TitleScreenInitializerBehaviour>();
                root.SetActive(true);
            }
            else if (scene.name == "Dungeon")
            {
                var exit = Portal("portal-dungeon-exit");
                var controller = SceneControllerRoot(scene, exit.GetSceneData());
                // This is marked as the exit portal, and its destination is the overworld's
                // entrance, which is the way back out.
                var exitPortal = PortalObject(controller, exit, Portal("portal-dungeon-entrance"), new Vector3(-5, 0, 3), true);
                // Ground gives the player something to walk on from the exit portal to the
                // autosave zone.
                Overworld.Ground(controller);
                var zone = new GameObject("AutoSaveZone");
                zone.transform.SetParent(controller.transform);
                // The zone stands on the exit portal's z of 3. Its 2-wide box spans x -1 to 1, so
                // a player walking right from the portal at x -5 enters it.
                zone.transform.position = new Vector3(0, 0, 3);
                var box = zone.AddComponent<BoxCollider>();
                // The collider is a trigger, so the player walks into the zone instead of being
                // blocked by it.
                box.isTrigger = true;
                box.size = new Vector3(2, 4, 40);
                // Through attachedPortal, the autosave records the exit portal's id as
                // lastSaveStoneId.
                zone.AddComponent<AutoSaveZoneBehaviour>().attachedPortal = exitPortal;
                // The controller is activated last, so it wakes with its portals, ground and zone
                // already under it.
                controller.SetActive(true);
            }
        }

        /// <summary>A root object of the scene, woken when the caller activates it.</summary>
        internal static GameObject SceneRoot(Scene scene, string name)
        {
            var go = new GameObject(name);
            // The object is inactive before it is moved into the scene, so its components only
            // wake when the caller activates it.
            go.SetActive(false);
            SceneManager.MoveGameObjectToScene(go, scene);
            return go;
        }

        internal static GameObject SceneControllerRoot(Scene scene, SceneData sceneData)
        {
            var go = SceneRoot(scene, "SceneController");
            var zoneTriggers = new GameObject("SceneZoneTriggers");
            zoneTriggers.transform.SetParent(go.transform);
            var controller = go.AddComponent<SceneController>();
            controller.sceneData = sceneData;
            controller.sceneZoneTriggersRoot = zoneTriggers;
            return go;
        }

        internal static InstancePortalBehaviour PortalObject(GameObject sceneRoot, PortalID portal, PortalID destination, Vector3 position, bool isExit)
        {
            var go = new GameObject(portal.name);
            go.transform.SetParent(sceneRoot.transform);
            go.transform.position = position;
            var behaviour = go.AddComponent<InstancePortalBehaviour>();
            behaviour.portal = portal;
            behaviour.destinationPortal = destination;
            behaviour.isExitPortal = isExit;
            behaviour.spawnRadius = 2;
            behaviour.spawnAngle = 60;
            return behaviour;
        }

        /// <summary>A new launch, with an earlier one's saves when given, whose scenes get their root objects as they load
        /// (Engine.Reset drops the handler with the launch).</summary>
        internal static GameRun Launch(Dictionary<string, byte[]> persistentFiles = null)
        {
            var game = TitleScenes.LoadFirstScene(persistentFiles);
            // The handler is subscribed after the first scene has loaded, so only the scenes
            // loaded later get these objects.
            SceneManager.sceneLoaded += HoldSceneObjects;
            game.Frames(5);
            return game;
        }

        /// <summary>
        /// Where the game places player 1 on arriving at the portal.
        /// </summary>
        static Vector3 SpawnAt(PortalID portal) => RespawnPlayersOrientationHelper.CalculateP1SpawnPos(portal, false);

        [Fact]
        public void StartGameReachesTheOverworldAndAPortalGoesToADungeonAndBack()
        {
            using var game = Launch();
            SceneManagementHelper.TransitToStartGame();
            game.Frames(200);

            var contexts = GameRun.Contexts;
            Assert.True(contexts.gameState.isInGame);
            Assert.Equal("MainOverworld", SceneManager.GetActiveScene().name);
            Assert.True(contexts.world.hasSceneController);
            Assert.False(contexts.framework.hasChangeSceneCommand);
            Assert.Equal(InputState.World, contexts.input.GetCurrentInputState());
            var player = contexts.game.GetEntityWithPlayerId(0);
            // A new game places the player at the start portal's position in SaveStoneDatabase.
            Assert.Equal(SaveStoneDatabase.Instance["portal-game-start"].singlePlayerSpawnPos, player.transform.value.position);
            Assert.False(player.isInactive);

            // The dungeon's entrance, pressed as the interact command presses it, takes the player in at its exit portal.
            var entrance = UnityEngine.Object.FindObjectsOfType<InstancePortalBehaviour>().Single(p => p.portal.Guid == "portal-dungeon-entrance");
            // Called directly, as the interact command calls it.
            entrance.OnInteractPressed(player);
            game.Frames(200);
            Assert.Equal("Dungeon", SceneManager.GetActiveScene().name);
            Assert.Equal("Dungeon", contexts.world.sceneController.value.sceneData.GetSceneName());
            Assert.False(contexts.framework.hasChangeSceneCommand);
            Assert.Equal(InputState.World, contexts.input.GetCurrentInputState());
            Assert.Equal(SpawnAt(Portal("portal-dungeon-exit")), player.transform.value.position);
            Assert.Equal("Dungeon", contexts.gUI.instanceTitlePanel.value.title.text);
            // The entrance is remembered as the portal last used, and the exit portal sends the
            // player back through it.
            Assert.Equal("portal-dungeon-entrance", SaveGameManager.Instance.currSaveSlot.lastUsedPortalId);

            // Its exit portal takes the player back out through the portal last used.
            var exit = UnityEngine.Object.FindObjectsOfType<InstancePortalBehaviour>().Single(p => p.portal.Guid == "portal-dungeon-exit");
            exit.OnInteractPressed(player);
            game.Frames(200);
            Assert.Equal("MainOverworld", SceneManager.GetActiveScene().name);
            Assert.False(SceneManager.GetSceneByName("Dungeon").isLoaded);
            Assert.Equal(SpawnAt(entrance.portal), player.transform.value.position);
            Assert.Equal(InputState.World, contexts.input.GetCurrentInputState());
            game.AssertNoException();
        }

        [Fact]
        public void ASaveMadeAtTheDungeonsExitPortalContinuesInTheDungeonAtThatPortal()
        {
            Dictionary<string, byte[]> saves;
            using (var game = Launch())
            {
                SceneManagementHelper.TransitToStartGame();
                game.Frames(200);
                UnityEngine.Object.FindObjectsOfType<InstancePortalBehaviour>().Single(p => p.portal.Guid == "portal-dungeon-entrance").OnInteractPressed(World.Player1);
                game.Frames(200);

                // In the dungeon the player walks from its exit portal into the autosave zone that saves at that portal.
                var autosave = Path.Combine(TitleScenes.SaveFolder, Constants.Paths.GetAutoSavePath(0));
                // The move axis stays held to the right until the autosave file appears.
                Rewired.ReInput.SetAxis(0, RewiredConsts.Action.Move_Horizontal, 1);
                TitleScenes.Until(game, () => File.Exists(autosave), "the autosave is written");
                Assert.Equal("portal-dungeon-exit", SaveGameManager.LoadFromFile(Constants.Paths.GetAutoSavePath(0), 0).lastSaveStoneId);
                // The files are read before the using block ends this launch.
                saves = TitleScenes.PersistentFiles(game);
            }

            // The next launch continues from that save, as the title's Continue does.
            using (var game = Launch(saves))
            {
                SceneManagementHelper.TransitToStartGame();
                game.Frames(200);
                Assert.Equal("Dungeon", SceneManager.GetActiveScene().name);
                Assert.Equal("Dungeon", GameRun.Contexts.world.sceneController.value.sceneData.GetSceneName());
                Assert.Equal(InputState.World, GameRun.Contexts.input.GetCurrentInputState());
                Assert.Equal(SaveStoneDatabase.Instance["portal-dungeon-exit"].singlePlayerSpawnPos, World.Player1.transform.value.position);
                game.AssertNoException();
            }
        }

        [Fact]
        public void ExitToMainMenuLeavesTheOverworldForTheTitleScene()
        {
            using var game = Launch();
            SceneManagementHelper.TransitToStartGame();
            game.Frames(200);
            SceneManagementHelper.ExitToMainMenu();
            game.Frames(200);

            var contexts = GameRun.Contexts;
            Assert.Equal("Title", SceneManager.GetActiveScene().name);
            Assert.False(SceneManager.GetSceneByName("MainOverworld").isLoaded);
            Assert.False(contexts.world.hasSceneController);
            Assert.False(contexts.gameState.isInGame);
            Assert.False(contexts.framework.hasChangeSceneCommand);
            game.AssertNoException();
        }

        [Fact]
        public void ANewGamePlusConversionOfAFinishedSaveStartsAtTheDefaultStartPortal()
        {
            using var game = Launch();
            var save = SaveGameManager.Instance.currSaveSlot;
            save.SaveToFile();
            // The save is marked as convertible before conversion. Afterwards the converted save's
            // canConvertToNewGamePlus is false.
            save.SavePath.AllowNewGamePlusConversion();
            SaveGameExtensions.ConvertToNewGamePlus(save.SavePath);
            var converted = SaveGameManager.LoadFromFile(save.SavePath, save.saveSlotIndex);
            Assert.Equal(1, converted.newGamePlusLevel);
            Assert.True(converted.isNewSaveNewGamePlus);
            Assert.False(converted.canConvertToNewGamePlus);
            Assert.Equal(Config.scenePortalConfig.defaultGameStartPortal.Guid, converted.lastSaveStoneId);
            Assert.Equal("MainOverworld", converted.savedScene);

            // As the save panel starts it: the converted save, not a new one, becomes the current slot.
            SceneManagementHelper.TransitToStartGame(false);
            converted.isNewSave = false;
            SaveGameManager.Instance.currSaveSlot = converted;
            game.Frames(200);

            Assert.Equal("MainOverworld", SceneManager.GetActiveScene().name);
            Assert.Equal(1, SaveGameManager.Instance.currSaveSlot.newGamePlusLevel);
            Assert.Equal(SpawnAt(Config.scenePortalConfig.defaultGameStartPortal), GameRun.Contexts.game.GetEntityWithPlayerId(0).transform.value.position);
            game.AssertNoException();
        }
    }
}
