using System.Collections.Generic;
using System.IO;
using Gardaro.ProjectStar;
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
        /// <summary>The saves an earlier launch wrote, through the game's own save files.</summary>
        static Dictionary<string, byte[]> EarlierSaves(params (int slot, int level)[] saves)
        {
            using var game = new GameRun();
            game.Frames(2);
            foreach (var (slot, level) in saves)
                new SaveGameData(Constants.Paths.saveFilePath[slot], slot) { isNewSave = false, savedLevel = level, savedScene = "MainOverworld" }.SaveToFile();
            return PersistentFiles(game);
        }

        static string SaveFile(int slot) => Path.Combine(SaveFolder, Constants.Paths.saveFilePath[slot]);

        static void AssertInTheOverworld(GameRun game)
        {
            var contexts = GameRun.Contexts;
            Until(game, () => contexts.gameState.isInGame && contexts.input.GetCurrentInputState() == InputState.World, "the game starts");
            Assert.Equal("MainOverworld", SceneManager.GetActiveScene().name);
            Assert.False(SceneManager.GetSceneByName("Splash").isLoaded);
        }

        [Fact]
        public void ASlotIsDeletedAfterItsConfirmationAndAnotherIsLoaded()
        {
            using var game = Launch(EarlierSaves((0, 2), (1, 1)));
            var menu = ToTitleMenu(game);
            Assert.True(menu.continueBtn.gameObject.activeSelf);

            // Down past New Game to Load Game; the slots show the first save.
            On(game, menu, Negative(Action.UI_Navigation_Mode_VertPanCamera), Negative(Action.UI_Navigation_Mode_VertPanCamera), Press(Action.Confirm));
            var slots = Screen<SaveLoadPanel>();
            On(game, slots, Press(Action.UI_Navigation_Mode_HorzPanCamera), Press(Action.UI_Delete));

            // The delete asks first; the confirm deletes the second slot's file.
            var message = GameRun.Contexts.gUI.messagePanel.value;
            Until(game, () => message.GetUIPanelDisplayStatus(), "the delete asks for a confirmation");
            Assert.Equal(ScriptLocalizedTerms.CONFIRMATION_DELETE_SAVE.TranslateOrDefault(), message.textMeshRef.text);
            Assert.True(File.Exists(SaveFile(1)));
            On(game, slots, Press(Action.Confirm));
            Until(game, () => !message.GetUIPanelDisplayStatus(), "the confirmation closes");
            Assert.False(File.Exists(SaveFile(1)));
            Assert.True(SaveGameManager.Instance.saveSlots[1].isNewSave);
            Assert.True(slots.actualSaveSlot.IsNewSave);

            // Back left to the first slot, and load it.
            On(game, slots, Negative(Action.UI_Navigation_Mode_HorzPanCamera), Press(Action.Confirm));
            AssertInTheOverworld(game);
            var save = SaveGameManager.Instance.currSaveSlot;
            Assert.Equal(0, save.saveSlotIndex);
            Assert.False(save.isNewSave);
            Assert.Equal(2, GameRun.Contexts.gameState.level.value);
            Assert.True(File.Exists(SaveFile(0)));
            game.AssertNoException();
        }

        [Fact]
        public void AFinishedSaveIsConvertedToNewGamePlusAndStartsAtTheGameStart()
        {
            var files = EarlierSavesFinished();
            using var game = Launch(files);
            var start = ToStartScreen(game);
            Until(game, () => start.pressToStartButtonPromptRoot.gameObject.activeSelf, "the start screen asks for a button");
            On(game, start, Press(Action.Confirm));

            // The title announces New Game+, then, as that message closes, the Mew Game; a system confirm closes each.
            var system = GameRun.Contexts.gUI.systemMessagePanel.value;
            foreach (var announced in new[] { ScriptLocalizedTerms.NEW_GAME_PLUS_UNLOCK, ScriptLocalizedTerms.MEW_GAME_UNLOCK })
            {
                Until(game, () => system.GetUIPanelDisplayStatus() && system.textMeshRef.text.StartsWith(announced.TranslateOrDefault()), announced + " shows");
                game.Frames(30);
                SystemConfirm(game);
            }
            Until(game, () => !system.GetUIPanelDisplayStatus(), "the announcements close");
            Assert.Equal(1, SaveGameManager.Instance.saveSettings.shownNewGamePlusUnlockedSplash);

            // Down past New Game to New Game+, the finished save, and its confirmation.
            var menu = Screen<UITitleMenuScreen>();
            Assert.True(menu.newGamePlusBtn.gameObject.activeSelf);
            On(game, menu, Negative(Action.UI_Navigation_Mode_VertPanCamera), Negative(Action.UI_Navigation_Mode_VertPanCamera), Press(Action.Confirm));
            On(game, Screen<SaveLoadPanel>(), Press(Action.Confirm));
            var message = GameRun.Contexts.gUI.messagePanel.value;
            Until(game, () => message.GetUIPanelDisplayStatus(), "the conversion asks for a confirmation");
            On(game, Screen<SaveLoadPanel>(), Press(Action.Confirm));

            AssertInTheOverworld(game);
            var converted = SaveGameManager.LoadFromFile(Constants.Paths.saveFilePath[0], 0);
            Assert.Equal(1, converted.newGamePlusLevel);
            Assert.False(converted.canConvertToNewGamePlus);
            Assert.Equal(GameConfig.Instance.scenePortalConfig.defaultGameStartPortal.Guid, converted.lastSaveStoneId);
            Assert.Equal(1, SaveGameManager.Instance.currSaveSlot.newGamePlusLevel);
            Assert.Equal(2, GameRun.Contexts.gameState.level.value);
            game.AssertNoException();
        }

        /// <summary>A save of a game played to its end: the ending allows its conversion to New Game+.</summary>
        static Dictionary<string, byte[]> EarlierSavesFinished()
        {
            using var game = new GameRun();
            game.Frames(2);
            new SaveGameData(Constants.Paths.saveFilePath[0], 0) { isNewSave = false, savedLevel = 2, savedScene = "MainOverworld" }.SaveToFile();
            Constants.Paths.saveFilePath[0].AllowNewGamePlusConversion();
            return PersistentFiles(game);
        }
    }
}
