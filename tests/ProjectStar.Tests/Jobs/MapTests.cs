using Gardaro.ProjectStar;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Linq;
using HutongGames.PlayMaker;
using Xunit;
using Action = RewiredConsts.Action;

namespace ProjectStar.Tests.Jobs
{
    /// <summary>The map, its markers and the exploration in the overworld, whose scene holds its tile grid on a root that another follows.</summary>
    public class MapTests
    {
        static GameEntity P => GameRun.Contexts.game.GetEntityWithPlayerId(0);
        static Vector3 Player1 => P.transform.value.position;

        static void HoldOverworld(Scene scene, LoadSceneMode mode)
        {
            if (scene.name != "MainOverworld") return;
            var portals = GameConfig.Instance.scenePortalConfig;
            var controller = IntoTheWorldTests.SceneControllerRoot(scene, portals.overworldSceneData);
            IntoTheWorldTests.PortalObject(controller, portals.defaultGameStartPortal, null, new Vector3(10, 0, 5), false);
            var grid = IntoTheWorldTests.SceneRoot(scene, "Grid");
            grid.AddComponent<Grid>().cellSize = new Vector3(2f, 2f, 2f);
            grid.SetActive(true);
            // A root without a grid after the grid's leaves the grid found.
            IntoTheWorldTests.SceneRoot(scene, "Sea").SetActive(true);
            controller.SetActive(true);
        }

        [Fact]
        public void ThePlayerWalkingTheOverworldExploresTheCellsOfItsTileGrid()
        {
            using var game = new GameRun();
            SceneManager.sceneLoaded += HoldOverworld;
            game.Frames(5);
            SceneManagementHelper.TransitToStartGame();
            game.Frames(200);
            var explored = GameRun.Contexts.game.terrainExploredCellsTable.value;
            var grid = GameRun.Contexts.world.tilemapGrid.value;
            Assert.Contains(grid.WorldToCell(Player1), explored);
            int before = explored.Count;

            // The player walks: its character controller moves a step each frame, as its movement does.
            var controller = P.characterController.value;
            for (int i = 0; i < 30; i++) { controller.Move(Vector3.right * 0.2f); game.Frames(1); }

            Assert.True(explored.Count >= before + 2, $"{explored.Count} cells explored, {before} before");
            Assert.Contains(grid.WorldToCell(Player1), explored);
            game.AssertNoException();
        }

        static readonly Vector3 Lighthouse = new Vector3(60f, 0f, 40f), DockAt = new Vector3(20f, 0f, 5f);

        /// <summary>The overworld as above, with a main quest's state machine whose first state records its checkpoint at the lighthouse, a dock, and land to walk on.</summary>
        static void HoldOverworldAndQuest(Scene scene, LoadSceneMode mode)
        {
            HoldOverworld(scene, mode);
            if (scene.name != "MainOverworld") return;
            var island = IntoTheWorldTests.SceneRoot(scene, "Island");
            island.layer = LayerMask.NameToLayer("GroundCheck");
            island.AddComponent<BoxCollider>().size = new Vector3(40f, 1f, 40f);
            island.SetActive(true);
            var lighthouse = IntoTheWorldTests.SceneRoot(scene, "Lighthouse");
            lighthouse.transform.position = Lighthouse;
            lighthouse.SetActive(true);
            var quest = IntoTheWorldTests.SceneRoot(scene, "LighthouseQuest");
            var fsm = quest.AddComponent<PlayMakerFSM>();
            var checkpoint = new QuestCheckpoint { location = new FsmGameObject { Value = lighthouse }, displayMessage = "Sail to the lighthouse." };
            fsm.Fsm.States = new[] { new FsmState(fsm.Fsm) { Name = "Sail", Actions = new FsmStateAction[] { checkpoint } } };
            var behaviour = quest.AddComponent<QuestBehaviour>();
            behaviour.fsm = fsm;
            behaviour.questData = Resources.Load<QuestData>("Quests/LighthouseQuest");
            quest.SetActive(true);
            SceneManager.MoveGameObjectToScene(ShipTests.Dock(DockAt, DockAt - Vector3.forward * 4f).gameObject, scene);
        }

        static GUIEntity Icon(MapIconType type) => GameRun.Contexts.gUI.GetEntitiesWithMapIconMapIconType(type).Single();

        [Fact]
        public void TheMapOpensWithThePlayersAndTheQuestsMarkersPlacesAMarkerRevealsWhatThePlayerExploredAndCloses()
        {
            using var game = new GameRun();
            SceneManager.sceneLoaded += HoldOverworldAndQuest;
            SceneManager.sceneLoaded += Scenes.MapUILoaded;
            game.Frames(5);
            SceneManagementHelper.TransitToStartGame();
            game.Frames(200);
            var gui = GameRun.Contexts.gUI;

            // The map action opens the inventory on its map tab: the player's icon where the player stands, the quest's at its checkpoint.
            Scenes.Press(game, Action.MapScreen);
            game.Frames(60);
            Assert.True(gui.inventoryPanel.value.isShowing);
            Assert.True(gui.mapPanel.value.isShowing);
            Assert.True(gui.mapPanel.value.inFocus);
            var player = Icon(MapIconType.Player1).mapIcon.value;
            Assert.True(player.gameObject.activeInHierarchy);
            Assert.Equal(Player1, player.transform.position);
            var quest = Icon(MapIconType.MainQuestCheckpoint).mapIcon.value;
            Assert.True(quest.gameObject.activeInHierarchy);
            Assert.Equal(Lighthouse, quest.transform.position);
            Assert.Equal("To the Lighthouse", quest.titleText.text);
            // The dock is not explored yet.
            Assert.False(Icon(MapIconType.DockSummon).mapIcon.value.gameObject.activeSelf);

            // The pan stick moves the crosshair away from the player; interact places the player's marker under it, on the map and in the world.
            Rewired.ReInput.SetAxis(0, Action.UI_Navigation_Mode_HorzPanCamera, 1f);
            game.Frames(30);
            Rewired.ReInput.SetAxis(0, Action.UI_Navigation_Mode_HorzPanCamera, 0f);
            game.Frames(30);
            var crosshair = GameRun.Contexts.view.mapCamera.value.followTarget.position;
            Assert.True(crosshair.x > Player1.x + 1f, $"crosshair at {crosshair}, player at {Player1}");
            Scenes.Press(game, Action.Interact);
            var marker = GameRun.Contexts.game.GetEntityWithMapMarkerWorldIndex(0);
            Assert.False(marker.isInactive);
            Assert.Equal(new Vector3(crosshair.x, 0f, crosshair.z), marker.transform.value.position);
            Assert.Equal(marker.transform.value.position, Icon(MapIconType.Marker).mapIcon.value.transform.position);

            // It closes and play goes on.
            Scenes.Press(game, Action.UI_ToggleInventoryMenu);
            game.Frames(60);
            Assert.False(gui.inventoryPanel.value.isShowing);
            Assert.False(gui.mapPanel.value.isShowing);
            Assert.Equal(InputState.World, GameRun.Contexts.input.GetCurrentInputState());

            // The player walks to the dock; the map opened again shows it.
            Scenes.WalkTo(game, DockAt - Vector3.right * 1.5f);
            Scenes.Press(game, Action.MapScreen);
            game.Frames(60);
            var dockIcon = Icon(MapIconType.DockSummon).mapIcon.value;
            Assert.True(dockIcon.gameObject.activeInHierarchy);
            Assert.Equal(DockAt, dockIcon.transform.position);
            Assert.Equal(Player1, Icon(MapIconType.Player1).mapIcon.value.transform.position);
            game.AssertNoException();
        }
    }
}
