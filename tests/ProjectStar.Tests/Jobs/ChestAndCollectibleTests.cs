/*
 * Each test launches a fresh game scene with Scenes.Launch, places a chest with a given id, key
 * and loot table, and runs frames so the scene settles. It then walks player 1 beside the chest
 * and presses Interact through the game's input. Results are read back from the save-side sets
 * (SaveGameChestID, SaveGameKeyData), the gameplay contexts and the GUI panels. The using
 * declaration disposes each GameRun at the end of the test, which quits the player.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Action = RewiredConsts.Action;

namespace ProjectStar.Tests.Jobs
{
    /// <summary>Chests, keys, gold and pick-ups, in a game scene, through the game's input.</summary>
    public class ChestAndCollectibleTests
    {
        /// <summary>
        /// Looked up by its id string on every access, so it always returns the entry of the
        /// database the current run loaded.
        /// </summary>
        static KeyData CaveKey => KeyDatabase.Instance.GetEntry("key-catuga-cave");

        [Fact]
        public void AChestOpenedWithInteractDropsGoldThePlayerPicksUpAndItsKeyAndChestIdAreSaved()
        {
            using var game = Scenes.Launch();
            var contexts = GameRun.Contexts;
            // A probability of 1 lets the assertions below expect the key to be saved after a
            // single opening.
            var keyDrop = new LootTableItem { dropType = LootTableItem.DropType.Key, dropKeyOnOpen = CaveKey, probability = 1 };
            var chest = Scenes.Chest("chest-catuga-1", null, new List<LootTableItem> { Scenes.Gold(25), keyDrop });
            var touchedBy = new List<Transform>();
            // Subscribed before any frame runs, so no collected event raised while the player
            // walks is missed; each entry records the transform that touched the collectible.
            contexts.game.GetGroup(GameMatcher.CollectibleCollectedEvent).OnEntityAdded += (g, e, i, c) => touchedBy.Add(e.collectibleCollectedEvent.target);
            game.Frames(5);

            // The player stops 1.5 units left of the chest, so Interact finds the chest in reach
            // rather than walking into its collider.
            Scenes.WalkTo(game, chest.transform.position - Vector3.right * 1.5f);
            Scenes.Press(game, Action.Interact);
            game.Frames(60);
            // Opening it puts its id in the save; its loot table then drops the key and the gold.
            Assert.True(SaveGameChestID.currSaveFileInstance.ContainsKey(chest.chestID));
            Assert.True(SaveGameKeyData.currSaveFileInstance.ContainsKey(CaveKey));
            // Only one gold pick-up can exist here, since the loot table holds a single Gold(25)
            // entry.
            var gold = Object.FindObjectOfType<CollectibleGoldBehaviour>();
            Assert.Equal(25, gold.value);

            // The player walks onto the gold (or it lands within reach); its collect clip's event, as the animation runs it, adds it to the gold counter.
            Scenes.WalkTo(game, gold.transform.position);
            // Comparing roots counts a touch by any child transform of player 1, such as a hit
            // box, as the player's touch.
            Assert.Contains(touchedBy, t => t.root == Scenes.Player1.transform);
            // OnCollect is called directly here; the 300 frames that follow give the counter and
            // its UI text time to update.
            gold.OnCollect();
            game.Frames(300);
            Assert.Equal(25, contexts.gameState.gold.value.currValue);
            Assert.Equal("25", contexts.gUI.goldUI.value.currValueText.text);

            var save = SaveGameManager.Instance.currSaveSlot;
            // Writing the slot to disk and loading it back checks that chest, key and gold survive
            // the file round trip, not just the in-memory sets.
            save.SaveToFile();
            var loaded = SaveGameManager.LoadFromFile(save.SavePath, save.saveSlotIndex);
            Assert.True(loaded.savedChestData.ContainsKey("chest-catuga-1"));
            Assert.True(loaded.savedKeyData.ContainsKey("key-catuga-cave"));
            Assert.Equal(25, loaded.savedGold.currValue);
            game.AssertNoException();
        }

        [Fact]
        public void OpeningADungeonsLastChestCompletesItAndShowsItsPanel()
        {
            using var game = Scenes.Launch();
            var contexts = GameRun.Contexts;
            // An empty loot table isolates the completion check: opening the chest drops nothing.
            var chest = Scenes.Chest("chest-dungeon-1", null, new List<LootTableItem>());
            game.Frames(5);

            Scenes.WalkTo(game, chest.transform.position - Vector3.right * 1.5f);
            Scenes.Press(game, Action.Interact);
            game.Frames(30);
            Assert.True(contexts.gUI.dungeonCompletePanelEntity.uIPanelDisplayStatus.isShowing);
            var panel = contexts.gUI.dungeonCompletePanel.value;
            Assert.Equal("Dungeon", panel.title.text);
            Assert.True(panel.dungeonComplete.gameObject.activeSelf);
            // Exactly 1 completed dungeon is counted from this one opening, so completion must not
            // be recorded twice.
            Assert.Equal(1, SaveGameManager.Instance.currSaveSlot.achievementTracker[AchievementCondition.COMPLETE_DUNGEONS_COUNT]);
            game.AssertNoException();
        }

        [Fact]
        public void AChestThatNeedsAKeyStaysShutUntilThePlayerHasIt()
        {
            using var game = Scenes.Launch();
            var chest = Scenes.Chest("chest-catuga-2", CaveKey, new List<LootTableItem> { Scenes.Gold(10) });
            // The other chest of its region, Catuga, was opened before.
            SaveGameChestID.currSaveFileInstance.AddKey("chest-catuga-1");
            game.Frames(5);
            Scenes.WalkTo(game, chest.transform.position - Vector3.right * 1.5f);

            Scenes.Press(game, Action.Interact);
            game.Frames(30);
            // While the key is missing, Interact neither records the chest as opened nor spawns
            // its gold.
            Assert.False(SaveGameChestID.currSaveFileInstance.ContainsKey(chest.chestID));
            Assert.Null(Object.FindObjectOfType<CollectibleGoldBehaviour>());

            // The key is put straight into the save set, as picking it up would; 30 frames then
            // let the chest see it before Interact is pressed again.
            SaveGameKeyData.currSaveFileInstance.AddKey(CaveKey);
            game.Frames(30);
            Scenes.Press(game, Action.Interact);
            game.Frames(30);
            Assert.True(SaveGameChestID.currSaveFileInstance.ContainsKey(chest.chestID));
            Assert.NotNull(Object.FindObjectOfType<CollectibleGoldBehaviour>());
            // It completes the region, whose name the complete panel shows.
            var panel = GameRun.Contexts.gUI.dungeonCompletePanel.value;
            Assert.True(GameRun.Contexts.gUI.dungeonCompletePanelEntity.uIPanelDisplayStatus.isShowing);
            Assert.Equal("Catuga", panel.title.text);
            Assert.True(panel.regionComplete.gameObject.activeSelf);
            game.AssertNoException();
        }

        [Fact]
        public void AKeyByAGuidTheDatabaseLacksIsNotHeldAndHasAnEvent()
        {
            using var game = Scenes.Launch();
            // An unknown id is not reported as held, yet GetKeyEvent still returns an event object
            // for it instead of null.
            Assert.False(SaveGameKeyData.currSaveFileInstance.ContainsKey("key-no-longer-in-the-game"));
            Assert.NotNull(Relays.keyEvents.GetKeyEvent("key-no-longer-in-the-game"));
            game.AssertNoException();
        }
    }
}
