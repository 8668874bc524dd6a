using System.Collections.Generic;
using Cinemachine;
using Entitas.Unity;
using HutongGames.PlayMaker;
using ProjectStar.Data;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Action = RewiredConsts.Action;

namespace ProjectStar.Tests.Jobs
{
    /// <summary>The scene objects the inventory and chest jobs stand on, made as the scenes hold them, and the player's input.</summary>
    static class Scenes
    {
        /// <summary>
        /// Found by name, so this is null until player 1 exists in the scene.
        /// </summary>
        public static GameObject Player1 => GameObject.Find("Player1");

        /// <summary>A game scene's SceneController with its SceneData and the scene's event system, in the active scene.</summary>
        public static SceneController Game()
        {
            // The SceneData is marked as a game scene, which is the kind of scene these inventory
            // tests run in.
            var data = ScriptableObject.CreateInstance<SceneData>();
            data.isGameScene = true;
            data.sceneZoneVisualsData = ScriptableObject.CreateInstance<SceneZoneVisualsData>();
            var go = new GameObject("SceneController");
            // The object stays inactive until the controller's data and triggers root are set.
            go.SetActive(false);
            var controller = go.AddComponent<SceneController>();
            controller.sceneData = data;
            controller.sceneZoneTriggersRoot = new GameObject("SceneZoneTriggers");
            // The UI navigation that the tests drive needs an EventSystem in the scene.
            new GameObject("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();
            go.SetActive(true);
            return controller;
        }

        /// <summary>A new launch in a game scene; the map UI scene that the inventory loads at start gets its objects as it loads.</summary>
        public static GameRun Launch()
        {
            var game = new GameRun();
            // The handler is subscribed before any frame runs, so the MapUI scene, which the
            // inventory loads at start, gets its objects. The five frames after Game() let the
            // controller start.
            SceneManager.sceneLoaded += MapUILoaded;
            game.Frames(5);
            Game();
            game.Frames(5);
            return game;
        }

        internal static void MapUILoaded(Scene scene, LoadSceneMode mode)
        {
            // Every other scene is ignored. The handler stays subscribed for the rest of the
            // launch.
            if (scene.name != "MapUI") return;
            var cameraRoot = Root(scene, "MapCamera");
            var virtualCam = Child(cameraRoot, "CM vcam").AddComponent<CinemachineVirtualCamera>();
            virtualCam.gameObject.AddComponent<CinemachineFramingTransposer>();
            var mapCamera = cameraRoot.AddComponent<MapCameraBehaviour>();
            mapCamera.root = cameraRoot;
            mapCamera.virtualCam = virtualCam;
            mapCamera.confiner = virtualCam.gameObject.AddComponent<CinemachineConfiner>();
            mapCamera.mapMainCam = Child(cameraRoot, "Camera").AddComponent<Camera>();
            mapCamera.renderToTextureCam = Child(cameraRoot, "RenderToTextureCamera").AddComponent<Camera>();
            mapCamera.followTarget = Child(cameraRoot, "FollowTarget").transform;
            mapCamera.cinemachineConfineBounds = Child(cameraRoot, "ConfineBounds").AddComponent<BoxCollider>();
            // The root is activated only after every field of MapCameraBehaviour is set, so it
            // wakes with all of them.
            cameraRoot.SetActive(true);

            var worldRoot = Root(scene, "MapUIWorld");
            var world = worldRoot.AddComponent<MapUIWorldSceneController>();
            world.mapWorldRoot = Child(worldRoot, "MapWorld");
            world.mapUIGraphicRaycaster = worldRoot.AddComponent<GraphicRaycaster>();
            world.mapCamFollowTargetConfiner = Child(worldRoot, "FollowTargetConfiner").AddComponent<BoxCollider>();
            // This gives a 200 by 200 area on x and z for the follow target, 1 unit high.
            world.mapCamFollowTargetConfiner.size = new Vector3(200f, 1f, 200f);
            world.mapIconCanvas = Child(worldRoot, "MapIcons").AddComponent<Canvas>();
            world.mapIconRoot = world.mapIconCanvas.transform;
            world.mapIconPriorityDisplayRoot = Child(world.mapIconCanvas.gameObject, "PriorityIcons").transform;
            world.mapTextRoot = Child(worldRoot, "MapText");
            world.mapRegionRoot = Child(worldRoot, "MapRegions");
            world.gridLines = Child(worldRoot, "GridLines").AddComponent<SpriteRenderer>();
            // A child of a canvas needs a RectTransform. SetParent with false keeps its local
            // layout.
            var crosshair = new GameObject("Crosshair", typeof(RectTransform));
            crosshair.transform.SetParent(world.mapIconCanvas.transform, false);
            crosshair.AddComponent<CanvasGroup>();
            crosshair.AddComponent<MapUICenterCrosshair>().crosshair = Child(crosshair, "Reticle").transform;
            worldRoot.SetActive(true);
        }

        static GameObject Root(Scene scene, string name)
        {
            var go = new GameObject(name);
            // Inactive before the move, so the caller decides when the root wakes.
            go.SetActive(false);
            SceneManager.MoveGameObjectToScene(go, scene);
            return go;
        }

        static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            // With false, the child keeps its local position instead of its world one.
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        /// <summary>A chest the scene places beside player 1: the chest prefab with its id, loot table and awarded items.</summary>
        public static ChestData Chest(string chestId, KeyData requiredKey, List<LootTableItem> loot, params string[] items)
        {
            var holder = new GameObject("Chests");
            // The holder is inactive, so the instantiated prefab only wakes once its id, key, loot
            // and items are set.
            holder.SetActive(false);
            var chest = Object.Instantiate(Resources.Load<GameObject>("Prefabs/ChestTrigger"), holder.transform).GetComponent<ChestData>();
            // The chest is placed 3 units to the right of player 1.
            chest.transform.position = Player1.transform.position + Vector3.right * 3f;
            chest.chestID = ChestDatabase.Instance.GetEntry(chestId);
            chest.requiredKey = requiredKey;
            chest.lootTable = new LootTable { list = loot };
            // Each guid becomes one awarded equipment item from EquipmentDatabase.
            chest.items = System.Array.ConvertAll(items, guid => new EquipmentLootTableItem { item = EquipmentDatabase.Instance.GetEntry(guid) });
            holder.SetActive(true);
            return chest;
        }

        /// <summary>A gold pick-up of the given value, as a loot table lists it.</summary>
        public static LootTableItem Gold(int value) => new LootTableItem { prefab = Resources.Load<GameObject>("Prefabs/Collectible_Gold"), value = value, probability = 1 };

        /// <summary>Player 1 walks with the move stick until it stands within reach of the target.</summary>
        public static void WalkTo(GameRun game, Vector3 target, float reach = 0.2f)
        {
            // Gives up after 180 frames if the target is not reached. The stick's vertical axis
            // drives world z.
            for (int i = 0; i < 180 && Vector3.Distance(Player1.transform.position, target) > reach; i++)
            {
                var direction = (target - Player1.transform.position).normalized;
                ReInput.SetAxis(0, Action.Move_Horizontal, direction.x);
                ReInput.SetAxis(0, Action.Move_Vertical, direction.z);
                game.Frames(1);
            }
            // Both axes are let go and five frames pass, so the player stands still before the
            // next step.
            ReInput.SetAxis(0, Action.Move_Horizontal, 0f);
            ReInput.SetAxis(0, Action.Move_Vertical, 0f);
            game.Frames(5);
        }

        public static void Press(GameRun game, int action)
        {
            // The button is held for two frames, then released for two, so the press and the
            // release land on different frames.
            ReInput.SetButton(0, action, true);
            game.Frames(2);
            ReInput.SetButton(0, action, false);
            game.Frames(2);
        }

        /// <summary>A UI navigation axis pushed one way and let go.</summary>
        public static void Push(GameRun game, int action, float value)
        {
            // The axis is released and ten frames pass, so each push moves the selection one step.
            ReInput.SetAxis(0, action, value);
            game.Frames(2);
            ReInput.SetAxis(0, action, 0f);
            game.Frames(10);
        }

        /// <summary>
        /// Player 0's current UI selection.
        /// </summary>
        public static UIButton Selection => GameRun.Contexts.gUI.GetEntityWithPlayerUIButtonSelection(0).playerUIButtonSelection.button;
    }

    /// <summary>The inventory, equipment and upgrades, in a game scene, through the game's input.</summary>
    public class InventoryTests
    {
        static GameEntity Player1 => GameRun.Contexts.game.GetEntityWithPlayerId(0);

        [Fact]
        public void InventoryOpensAndClosesInAGameScenePausingAndResumingPlay()
        {
            using var game = Scenes.Launch();
            var gui = GameRun.Contexts.gUI;

            Scenes.Press(game, Action.InventoryScreen);
            game.Frames(60);
            Assert.True(gui.inventoryPanel.value.isShowing);
            Assert.Equal(InputState.UI, GameRun.Contexts.input.GetCurrentInputState());
            Assert.Equal(PauseFlags.Full, GameRun.Contexts.gameState.pause.flags);
            // A full pause stops game time.
            Assert.Equal(0f, Time.timeScale);
            // It shows the player's level and gold.
            var content = gui.inventoryPanel.value.contentCanvas.transform;
            Assert.Equal(GameRun.Contexts.gameState.level.value.ToString(), content.Find("GameState/Level").GetComponent<TMPro.TextMeshProUGUI>().text);
            // A new launch starts with 0 gold.
            Assert.Equal("0", gui.inventoryPanel.value.goldText.text);

            Scenes.Press(game, Action.UI_ToggleInventoryMenu);
            game.Frames(60);
            Assert.False(gui.inventoryPanel.value.isShowing);
            Assert.Equal(InputState.World, GameRun.Contexts.input.GetCurrentInputState());
            Assert.Equal(PauseFlags.None, GameRun.Contexts.gameState.pause.flags);
            Assert.Equal(1f, Time.timeScale);
            game.AssertNoException();
        }

        [Fact]
        public void AnEquipmentItemAwardedFromAChestIsEquippedFromItsGridCellAndChangesTheStats()
        {
            using var game = Scenes.Launch();
            var gui = GameRun.Contexts.gUI;
            var stats = Player1.combatAgent.value;
            int health = stats.health.maxValue, defence = stats.stats.defStat.baseValue;
            // The loot table is empty, so the helmet is the chest's only award.
            var chest = Scenes.Chest("chest-catuga-1", null, new List<LootTableItem>(), "chest-helmet");
            game.Frames(5);

            // Opened with interact, the chest awards its item and the award panel shows it until confirmed.
            Scenes.WalkTo(game, chest.transform.position - Vector3.right * 1.5f);
            Scenes.Press(game, Action.Interact);
            game.Frames(30);
            Assert.True(gui.equipmentAwardPanelEntity.uIPanelDisplayStatus.isShowing);
            Assert.Equal("Chest Helmet", gui.equipmentAwardPanel.value.equipmentName.text);
            Scenes.Press(game, Action.Confirm);
            game.Frames(30);
            Assert.False(gui.equipmentAwardPanelEntity.uIPanelDisplayStatus.isShowing);
            var helmet = GameRun.Contexts.game.GetEquipment("chest-helmet");
            Assert.NotNull(helmet);

            // The inventory opens on its equipment tab; right to the head category, down to its first cell, confirm.
            Scenes.Press(game, Action.InventoryScreen);
            game.Frames(60);
            Scenes.Push(game, Action.UI_Navigation_Mode_HorzPanCamera, 1f);
            Assert.Equal("Head", Scenes.Selection.name);
            Scenes.Push(game, Action.UI_Navigation_Mode_VertPanCamera, -1f);
            // The cell holds the same equipment instance that the chest awarded.
            Assert.Same(helmet, ((EquipmentGridCell)Scenes.Selection).cachedEquipment);
            Scenes.Press(game, Action.Confirm);
            game.Frames(5);
            Assert.True(Player1.equippedItems.value.Contains(helmet));
            Assert.Equal(health + helmet.health, stats.health.maxValue);
            Assert.Equal(defence + helmet.defence, stats.stats.defStat.baseValue);

            // Confirming the cell of an item the player wears takes it off again.
            Scenes.Press(game, Action.Confirm);
            game.Frames(5);
            Assert.False(Player1.equippedItems.value.Contains(helmet));
            Assert.Equal(health, stats.health.maxValue);
            game.AssertNoException();
        }

        [Fact]
        public void AnUpgradeSpendsGoldAndRaisesTheItemsLevel()
        {
            using var game = Scenes.Launch();
            var contexts = GameRun.Contexts;
            contexts.game.CreateAddEquipmentCommand(EquipmentDatabase.Instance.GetEntry("chest-helmet"), 1, out _, out _);
            contexts.gameState.gold.value.currValue = 100;
            game.Frames(2);
            var helmet = contexts.game.GetEquipment("chest-helmet");
            // The cost is read before the upgrade, for the level-1 upgrade, and then compared with
            // the panel and with the gold spent.
            helmet.GetUpgradeCost(out int cost, out _, 1);
            // The player wears it.
            Player1.equippedItems.value.EquipItem(Player1, helmet);
            game.Frames(2);
            var health = Player1.combatAgent.value.health;
            int maxHealth = health.maxValue;

            // The smith's state machine shows the equipment upgrade panel, as its scene runs it.
            var smith = new GameObject("Smith");
            smith.SetActive(false);
            var fsm = smith.AddComponent<PlayMakerFSM>();
            fsm.Fsm.States = new[] { new FsmState(fsm.Fsm) { Name = "Upgrade", Actions = new FsmStateAction[] { new ShowEquipmentUpgradePanel() } } };
            smith.SetActive(true);
            game.Frames(60);
            var panel = contexts.gUI.GetEntityWithUpgradePanel(UpgradePanel.UpgradePanelType.Equipment).upgradePanel.value;
            Assert.True(panel.isShowing);

            // Down to the head piece's cell, confirm it for the upgrade preview, confirm the upgrade.
            Scenes.Push(game, Action.UI_Navigation_Mode_VertPanCamera, -1f);
            Assert.Same(helmet, ((UpgradeEquipmentGridCell)Scenes.Selection).cachedEquipment);
            Scenes.Press(game, Action.Confirm);
            game.Frames(60);
            Assert.True(panel.confirmationPanel.isShowing);
            Assert.Equal(cost.ToString(), panel.confirmationPanel.statsPanel.upgradeCost.text);
            Scenes.Press(game, Action.Confirm);
            game.Frames(60);

            Assert.Equal(2, helmet.level.currValue);
            // The gold started at 100, so exactly the cost is spent: 100 - cost remains.
            Assert.Equal(100 - cost, contexts.gameState.gold.value.currValue);
            // The upgraded helmet gives the player more health than before.
            Assert.True(health.maxValue > maxHealth, $"{health.maxValue} max health, {maxHealth} before");
            Assert.False(panel.confirmationPanel.isShowing);

            // Saved and loaded again, the item comes back from the equipment database at its new level.
            var save = SaveGameManager.Instance.currSaveSlot;
            save.SaveToFile();
            SaveGameManager.Instance.currSaveSlot = SaveGameManager.LoadFromFile(save.SavePath, save.saveSlotIndex);
            game.Frames(2);
            // After loading, the item is a new instance, rebuilt from the save.
            Assert.NotSame(helmet, contexts.game.GetEquipment("chest-helmet"));
            Assert.Equal(2, contexts.game.GetEquipment("chest-helmet").level.currValue);
            game.AssertNoException();
        }

        [Fact]
        public void AShipBlueprintInTheSaveIsEquippedFromTheShipTab()
        {
            // No first-commit path but the developer cheats awards a blueprint: this one is in the save that is loaded.
            using var game = Scenes.Launch();
            var contexts = GameRun.Contexts;
            var save = SaveGameManager.Instance.currSaveSlot;
            // The edited save is assigned back to the slot, so the game reads the unlocked
            // blueprint from it.
            save.savedGameShipBlueprintLevelData.unlockedShipBlueprintLevelData["blueprint-reinforced-hull"] = 1;
            SaveGameManager.Instance.currSaveSlot = save;
            // The player's ship, as the scene holds it.
            var ship = (GameEntity)ShipTests.Ship(Scenes.Player1.transform.position + Vector3.right * 2f).gameObject.GetEntityLink().entity;
            game.Frames(2);
            var blueprint = contexts.game.unlockedShipBlueprints.value.FindItem("blueprint-reinforced-hull");
            Assert.NotNull(blueprint);
            var health = ship.combatAgent.value.health;
            int maxHealth = health.maxValue;

            // Down the main tabs to the ship tab, confirm it, right to its first cell, confirm.
            Scenes.Press(game, Action.InventoryScreen);
            game.Frames(60);
            // Two steps down the main tabs reach the ship tab.
            Scenes.Push(game, Action.UI_Navigation_Mode_VertPanCamera, -1f);
            Scenes.Push(game, Action.UI_Navigation_Mode_VertPanCamera, -1f);
            Assert.Equal("Ship", Scenes.Selection.name);
            Scenes.Press(game, Action.Confirm);
            game.Frames(30);
            Scenes.Push(game, Action.UI_Navigation_Mode_HorzPanCamera, 1f);
            Assert.Same(blueprint, ((ShipGridCell)Scenes.Selection).cachedShipBlueprint);
            Scenes.Press(game, Action.Confirm);
            game.Frames(5);

            Assert.True(contexts.game.equippedShipBlueprints.value.Contains(blueprint));
            // The blueprint's health is cast to int, which truncates it, before it is added to the
            // ship's max health.
            Assert.Equal(maxHealth + (int)blueprint.itemData.health, health.maxValue);
            Assert.True(health.maxValue > maxHealth);
            game.AssertNoException();
        }
    }
}
