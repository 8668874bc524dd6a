/*
 * Drives the title menu's save slots with simulated player input and checks the results on disk,
 * in SaveGameManager and in the game state. Each game test launches with earlier saves given as
 * tuples, steps through the menu screens with helpers from TitleScenes, and waits with Until on
 * conditions such as the message panel opening and closing. It covers deleting one slot and
 * loading another, declining and then accepting an overwrite by a new game, and converting a
 * finished save to New Game+. The last two tests run without a game and exercise save
 * serialization on its own: one expects a SerializationException for a stream holding an
 * ArrayList, and one reads a HashSet back through its surrogate.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using ProjectStar.Localization;
using UnityEngine.SceneManagement;
using Xunit;
using static ProjectStar.Tests.Jobs.TitleScenes;
using Action = RewiredConsts.Action;

namespace ProjectStar.Tests.Jobs
{
    /// <summary>
    /// The save slots from the title menu: loading a slot, deleting one after its confirmation, and converting a finished
    /// save to New Game+, through the title scene's save/load panel and a player's input.
    /// </summary>
    public class SaveSlotTests
    {
        /// <summary>
        /// Gives the path of a slot's file on disk, so a test can check whether deleting or saving
        /// actually changed the file.
        /// </summary>
        static string SaveFile(int slot) => Path.Combine(SaveFolder, Constants.Paths.saveFilePath[slot]);

        static void AssertInTheOverworld(GameRun game)
        {
            var contexts = GameRun.Contexts;
            // The third argument is the description Until reports when the condition is never
            // reached. Both in-game and the World input state are required.
            Until(game, () => contexts.gameState.isInGame && contexts.input.GetCurrentInputState() == InputState.World, "the game starts");
            Assert.Equal("MainOverworld", SceneManager.GetActiveScene().name);
            // Besides the overworld being the active scene, the splash scene must be fully
            // unloaded.
            Assert.False(SceneManager.GetSceneByName("Splash").isLoaded);
        }

        [Fact]
        public void ASlotIsDeletedAfterItsConfirmationAndAnotherIsLoaded()
        {
            // Slot 0 is later loaded at level 2, the middle value of its tuple. Slot 1 is the one
            // deleted.
            using var game = Launch(EarlierSaves((0, 2, false), (1, 1, false)));
            var menu = ToTitleMenu(game);
            Assert.True(menu.continueBtn.gameObject.activeSelf);

            // Down past New Game to Load Game; the slots show the first save.
            On(game, menu, Negative(Action.UI_Navigation_Mode_VertPanCamera), Negative(Action.UI_Navigation_Mode_VertPanCamera), Press(Action.Confirm));
            var slots = Screen<SaveLoadPanel>();
            // One horizontal press moves from the first slot to the second (index 1), and the
            // delete then acts on that slot.
            On(game, slots, Press(Action.UI_Navigation_Mode_HorzPanCamera), Press(Action.UI_Delete));

            // The delete asks first; the confirm deletes the second slot's file.
            var message = GameRun.Contexts.gUI.messagePanel.value;
            Until(game, () => message.GetUIPanelDisplayStatus(), "the delete asks for a confirmation");
            Assert.Equal(ScriptLocalizedTerms.CONFIRMATION_DELETE_SAVE.TranslateOrDefault(), message.textMeshRef.text);
            Assert.True(File.Exists(SaveFile(1)));
            On(game, slots, Press(Action.Confirm));
            Until(game, () => !message.GetUIPanelDisplayStatus(), "the confirmation closes");
            Assert.False(File.Exists(SaveFile(1)));
            // The deleted slot counts as a new save both in the manager and in the panel's
            // selected slot.
            Assert.True(SaveGameManager.Instance.saveSlots[1].isNewSave);
            Assert.True(slots.actualSaveSlot.IsNewSave);

            // Back left to the first slot, and load it.
            On(game, slots, Negative(Action.UI_Navigation_Mode_HorzPanCamera), Press(Action.Confirm));
            AssertInTheOverworld(game);
            var save = SaveGameManager.Instance.currSaveSlot;
            Assert.Equal(0, save.saveSlotIndex);
            Assert.False(save.isNewSave);
            // Loading slot 0 restores its saved level of 2.
            Assert.Equal(2, GameRun.Contexts.gameState.level.value);
            // A save with no save point starts at the start portal the overworld holds.
            Assert.Equal(SaveStoneDatabase.Instance["portal-game-start"].singlePlayerSpawnPos, GameRun.Contexts.game.GetEntityWithPlayerId(0).transform.value.position);
            Assert.True(File.Exists(SaveFile(0)));
            game.AssertNoException();
        }

        [Fact]
        public void ANewGameOnAFilledSlotAsksFirstAndBackKeepsTheSave()
        {
            using var game = Launch(EarlierSaves((0, 2, false)));
            var menu = ToTitleMenu(game);
            // A single step down reaches New Game. Each following screen is confirmed with its
            // default choice, and the first confirm on the slots picks slot 0.
            On(game, menu, Negative(Action.UI_Navigation_Mode_VertPanCamera), Press(Action.Confirm));
            On(game, Screen<UIGameModeScreen>(), Press(Action.Confirm));
            On(game, Screen<UIDifficultyMenu>(), Press(Action.Confirm));
            On(game, Screen<UIGenderSelectionScreen>(), Press(Action.Confirm));
            var slots = Screen<SaveLoadPanel>();
            On(game, slots, Press(Action.Confirm));

            // The first slot holds a save: the new game asks to overwrite it, and back declines.
            var message = GameRun.Contexts.gUI.messagePanel.value;
            Until(game, () => message.GetUIPanelDisplayStatus(), "the overwrite asks for a confirmation");
            Assert.Equal(ScriptLocalizedTerms.CONFIRMATION_OVERWRITE_DATA.TranslateOrDefault(), message.textMeshRef.text);
            On(game, slots, Press(Action.Interact_Cancel));
            Until(game, () => !message.GetUIPanelDisplayStatus(), "the question closes");
            // Sixty extra frames make sure that declining does not start the game afterwards.
            game.Frames(60);
            Assert.False(GameRun.Contexts.gameState.isInGame);
            Assert.True(slots.isShowing);
            // The file on disk still holds level 2, so declining the overwrite left the save
            // untouched.
            Assert.Equal(2, SaveGameManager.LoadFromFile(Constants.Paths.saveFilePath[0], 0).savedLevel);

            // Asked again and confirmed, the new game starts in that slot.
            On(game, slots, Press(Action.Confirm));
            Until(game, () => message.GetUIPanelDisplayStatus(), "the overwrite asks again");
            On(game, slots, Press(Action.Confirm));
            AssertInTheOverworld(game);
            Assert.Equal(0, SaveGameManager.Instance.currSaveSlot.saveSlotIndex);
            Assert.True(SaveGameManager.Instance.currSaveSlot.isNewSave);
            // Level 1 shows that the game started fresh, not from the save at level 2.
            Assert.Equal(1, GameRun.Contexts.gameState.level.value);
            game.AssertNoException();
        }

        [Fact]
        public void AFinishedSaveIsConvertedToNewGamePlusAndStartsAtTheGameStart()
        {
            using var game = Launch(EarlierSaves((0, 2, true)));
            // This route passes the New Game+ unlock splash, which the settings record as shown
            // once.
            var menu = ToTitleMenuPastTheUnlocks(game);
            Assert.Equal(1, SaveGameManager.Instance.saveSettings.shownNewGamePlusUnlockedSplash);

            // Down past New Game to New Game+, the finished save, and its confirmation.
            Assert.True(menu.newGamePlusBtn.gameObject.activeSelf);
            // Two steps down lead from New Game to New Game+, which is only offered because the
            // launched save is finished.
            On(game, menu, Negative(Action.UI_Navigation_Mode_VertPanCamera), Negative(Action.UI_Navigation_Mode_VertPanCamera), Press(Action.Confirm));
            On(game, Screen<SaveLoadPanel>(), Press(Action.Confirm));
            var message = GameRun.Contexts.gUI.messagePanel.value;
            Until(game, () => message.GetUIPanelDisplayStatus(), "the conversion asks for a confirmation");
            On(game, Screen<SaveLoadPanel>(), Press(Action.Confirm));

            AssertInTheOverworld(game);
            var converted = SaveGameManager.LoadFromFile(Constants.Paths.saveFilePath[0], 0);
            // After conversion the file has New Game+ level 1, can no longer be converted, and has
            // its save stone set to the default start portal.
            Assert.Equal(1, converted.newGamePlusLevel);
            Assert.False(converted.canConvertToNewGamePlus);
            Assert.Equal(GameConfig.Instance.scenePortalConfig.defaultGameStartPortal.Guid, converted.lastSaveStoneId);
            Assert.Equal(1, SaveGameManager.Instance.currSaveSlot.newGamePlusLevel);
            // The level stays at 2 after conversion, matching the finished save's tuple.
            Assert.Equal(2, GameRun.Contexts.gameState.level.value);
            game.AssertNoException();
        }

        [Fact]
        public void AFileHoldingATypeNoSaveHoldsIsNotLoaded()
        {
            var serializer = new CQ3Serializer();
            using var file = new MemoryStream();
            serializer.Serialize(file, new System.Collections.ArrayList { "Town" });
            // The test expects SerializationException from reading a stream written with an
            // ArrayList of strings.
            Assert.Throws<SerializationException>(() => serializer.Deserialize<object>(file));
        }

        [Fact]
        public void AHashSetWrittenThroughItsSurrogateIsReadBackWithItsElements()
        {
            var context = new StreamingContext(StreamingContextStates.All);
            var selector = new SurrogateSelector();
            // The surrogate is registered for HashSet<string> on the selector given to the
            // formatter, so both writing and reading that type go through HashSetSurrogate.
            selector.AddSurrogate(typeof(HashSet<string>), context, new HashSetSurrogate<string>());
            var formatter = new BinaryFormatter(selector, context);
            using var file = new MemoryStream();
            formatter.Serialize(file, new HashSet<string> { "spawner-1", "spawner-2" });
            // The stream is rewound to the start after writing, so deserializing reads the set
            // that was just written.
            file.Position = 0;
            Assert.Equal(new HashSet<string> { "spawner-1", "spawner-2" }, (HashSet<string>)formatter.Deserialize(file));
        }
    }
}
