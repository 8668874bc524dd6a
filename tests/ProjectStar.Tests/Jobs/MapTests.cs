using Gardaro.ProjectStar;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace ProjectStar.Tests.Jobs
{
    /// <summary>The map's exploration in the overworld, whose scene holds its tile grid as its last root.</summary>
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
    }
}
