using Cinemachine;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Action = RewiredConsts.Action;

namespace ProjectStar.Tests.Jobs
{
    /// <summary>The scene objects the inventory jobs stand on, made as the scenes hold them.</summary>
    static class Scenes
    {
        /// <summary>A game scene's SceneController with its SceneData, in the active scene.</summary>
        public static SceneController Game()
        {
            var data = ScriptableObject.CreateInstance<SceneData>();
            data.isGameScene = true;
            data.sceneZoneVisualsData = ScriptableObject.CreateInstance<SceneZoneVisualsData>();
            var go = new GameObject("SceneController");
            go.SetActive(false);
            var controller = go.AddComponent<SceneController>();
            controller.sceneData = data;
            controller.sceneZoneTriggersRoot = new GameObject("SceneZoneTriggers");
            new GameObject("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();
            go.SetActive(true);
            return controller;
        }

        /// <summary>When the map UI scene loads (ProcessInventoryToggleCommand loads it at start), its map camera and scene controller.</summary>
        public static void HoldMapUIScene() => SceneManager.sceneLoaded += MapUILoaded;

        static void MapUILoaded(Scene scene, LoadSceneMode mode)
        {
            if (scene.name != "MapUI") return;
            SceneManager.sceneLoaded -= MapUILoaded;
            var active = SceneManager.GetActiveScene();
            SceneManager.SetActiveScene(scene);

            var cameraRoot = new GameObject("MapCamera");
            _ = cameraRoot.scene;
            cameraRoot.SetActive(false);
            var virtualCam = Child(cameraRoot, "CM vcam").AddComponent<CinemachineVirtualCamera>();
            virtualCam.gameObject.AddComponent<CinemachineFramingTransposer>();
            var confiner = virtualCam.gameObject.AddComponent<CinemachineConfiner>();
            var mapCamera = cameraRoot.AddComponent<MapCameraBehaviour>();
            mapCamera.root = cameraRoot;
            mapCamera.virtualCam = virtualCam;
            mapCamera.confiner = confiner;
            mapCamera.mapMainCam = Child(cameraRoot, "Camera").AddComponent<Camera>();
            mapCamera.followTarget = Child(cameraRoot, "FollowTarget").transform;
            mapCamera.cinemachineConfineBounds = Child(cameraRoot, "ConfineBounds").AddComponent<BoxCollider>();
            cameraRoot.SetActive(true);

            var worldRoot = new GameObject("MapUIWorld");
            _ = worldRoot.scene;
            worldRoot.SetActive(false);
            var world = worldRoot.AddComponent<MapUIWorldSceneController>();
            world.mapWorldRoot = Child(worldRoot, "MapWorld");
            world.mapUIGraphicRaycaster = worldRoot.AddComponent<GraphicRaycaster>();
            world.mapCamFollowTargetConfiner = Child(worldRoot, "FollowTargetConfiner").AddComponent<BoxCollider>();
            world.mapIconCanvas = Child(worldRoot, "MapIcons").AddComponent<Canvas>();
            world.mapTextRoot = Child(worldRoot, "MapText");
            world.mapRegionRoot = Child(worldRoot, "MapRegions");
            world.gridLines = Child(worldRoot, "GridLines").AddComponent<SpriteRenderer>();
            var crosshair = new GameObject("Crosshair", typeof(RectTransform));
            crosshair.transform.SetParent(world.mapIconCanvas.transform, false);
            crosshair.AddComponent<CanvasGroup>();
            crosshair.AddComponent<MapUICenterCrosshair>().crosshair = Child(crosshair, "Reticle").transform;
            worldRoot.SetActive(true);
            SceneManager.SetActiveScene(active);
        }

        static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }
    }

    /// <summary>The inventory and equipment, from the host's first scene and a game scene, through the game's input.</summary>
    public class InventoryTests
    {
        static GameEntity Player1 => GameRun.Contexts.game.GetEntityWithPlayerId(0);

        static void Press(GameRun game, int action)
        {
            ReInput.SetButton(0, action, true);
            game.Frames(2);
            ReInput.SetButton(0, action, false);
            game.Frames(2);
        }

        [Fact]
        public void InventoryOpensAndClosesInAGameScene()
        {
            using var game = new GameRun();
            Scenes.HoldMapUIScene();
            game.Frames(5);
            Scenes.Game();
            game.Frames(5);
            Press(game, Action.InventoryScreen);
            game.Frames(60);
            var gui = GameRun.Contexts.gUI;
            game.AssertNoException();
            Assert.True(gui.inventoryPanel.value.isShowing);
            Assert.Equal(PauseFlags.Full, GameRun.Contexts.gameState.pause.flags);
            Assert.Equal(0f, Time.timeScale);
            Press(game, Action.UI_ToggleInventoryMenu);
            game.Frames(60);
            Assert.False(gui.inventoryPanel.value.isShowing);
            Assert.Equal(PauseFlags.None, GameRun.Contexts.gameState.pause.flags);
            Assert.Equal(1f, Time.timeScale);
            game.AssertNoException();
        }
    }
}
