using System.Collections.Generic;
using System.IO;
using ProjectStar.Localization;
using Rewired;
using UnityEngine.SceneManagement;
using Xunit;
using static ProjectStar.Tests.Jobs.TitleScenes;
using Action = RewiredConsts.Action;

namespace ProjectStar.Tests.Jobs
{
    /// <summary>
    /// The title: splash, language prompt, start screen and title menu with its credits, and a new game set up through game mode,
    /// difficulty, gender and the save slots, all through the title scene's own screens and a player's input.
    /// </summary>
    public class TitleTests
    {
        [Fact]
        public void ANewGameInAnEmptySlotWithTheChosenDifficultyAndGenderStartsTheGameAndItsFirstAutosaveWritesTheSlot()
        {
            using var game = Launch();
            var menu = ToTitleMenu(game);
            Assert.False(menu.continueBtn.gameObject.activeSelf);
            Assert.False(menu.loadGameBtn.gameObject.activeSelf);

            // New Game (the first button without a save), solo, the first difficulty (Easy), the first gender (male), then
            // one slot to the right of the first, which is empty.
            On(game, menu, Press(Action.Confirm));
            On(game, Screen<UIGameModeScreen>(), Press(Action.Confirm));
            On(game, Screen<UIDifficultyMenu>(), Press(Action.Confirm));
            On(game, Screen<UIGenderSelectionScreen>(), Press(Action.Confirm));
            On(game, Screen<SaveLoadPanel>(), Press(Action.UI_Navigation_Mode_HorzPanCamera), Press(Action.Confirm));

            var contexts = GameRun.Contexts;
            Until(game, () => contexts.gameState.isInGame && contexts.input.GetCurrentInputState() == InputState.World, "the game starts");
            Assert.Equal("MainOverworld", SceneManager.GetActiveScene().name);
            Assert.False(SceneManager.GetSceneByName("Splash").isLoaded);
            var save = SaveGameManager.Instance.currSaveSlot;
            Assert.Equal(1, save.saveSlotIndex);
            Assert.True(save.isNewSave);
            Assert.Equal(SaveGameDifficulty.EASY, save.savedDifficulty);
            Assert.Equal(CharacterGender.MALE, save.savedGender);
            Assert.Equal(SaveGameDifficulty.EASY, contexts.game.gameDifficulty.value);
            Assert.Equal(0.75f, contexts.game.gameDifficultyHeathModifier.value);
            Assert.Equal(CharacterGender.MALE, contexts.game.GetEntityWithPlayerId(0).characterGender.value);
            // A new game starts at the start portal the overworld holds.
            Assert.Equal(SaveStoneDatabase.Instance["portal-game-start"].singlePlayerSpawnPos, contexts.game.GetEntityWithPlayerId(0).transform.value.position);

            // The player walks right into the autosave zone on the road: the game's first save is written to the slot.
            var file = Path.Combine(SaveFolder, Constants.Paths.GetAutoSavePath(1));
            ReInput.SetAxis(0, Action.Move_Horizontal, 1);
            Until(game, () => File.Exists(file), "the autosave is written");
            ReInput.SetAxis(0, Action.Move_Horizontal, 0);
            var written = SaveGameManager.LoadFromFile(Constants.Paths.GetAutoSavePath(1), 1);
            Assert.False(written.isNewSave);
            Assert.Equal(SaveGameDifficulty.EASY, written.savedDifficulty);
            Assert.Equal(CharacterGender.MALE, written.savedGender);
            Assert.Equal("overworld-start-road", written.lastSaveStoneId);
            game.AssertNoException();
        }

        [Fact]
        public void AMewGameWithAChosenModifierIsWrittenToItsEmptySlotAndStarts()
        {
            using var game = Launch(EarlierSaves((0, 2, true)));
            var menu = ToTitleMenuPastTheUnlocks(game);
            Assert.True(menu.mewGameBtn.gameObject.activeSelf);

            // Down past New Game and New Game+ to the Mew Game, then solo, a difficulty and a gender.
            var down = Negative(Action.UI_Navigation_Mode_VertPanCamera);
            On(game, menu, down, down, down, Press(Action.Confirm));
            On(game, Screen<UIGameModeScreen>(), Press(Action.Confirm));
            On(game, Screen<UIDifficultyMenu>(), Press(Action.Confirm));
            On(game, Screen<UIGenderSelectionScreen>(), Press(Action.Confirm));

            // The first modifier (Nine Lives) is ticked, right goes to the confirm button, and the question is confirmed.
            var modifiers = Screen<UIMewGameModifierPanel>();
            On(game, modifiers, Press(Action.Confirm), Press(Action.UI_Navigation_Mode_HorzPanCamera), Press(Action.Confirm));
            Assert.Equal(MewGameFlags.NineLives, GameRun.Contexts.gUI.uIMewGameFlagsInfo.value.GetFlag());
            var message = GameRun.Contexts.gUI.messagePanel.value;
            Until(game, () => message.GetUIPanelDisplayStatus(), "the Mew Game asks for a confirmation");
            On(game, modifiers, Press(Action.Confirm));

            // The empty slot right of the finished save is written as the Mew Game, which starts.
            On(game, Screen<SaveLoadPanel>(), Press(Action.UI_Navigation_Mode_HorzPanCamera), Press(Action.Confirm));
            var contexts = GameRun.Contexts;
            Until(game, () => contexts.gameState.isInGame && contexts.input.GetCurrentInputState() == InputState.World, "the game starts");
            Assert.Equal("MainOverworld", SceneManager.GetActiveScene().name);
            Assert.True(File.Exists(Path.Combine(SaveFolder, Constants.Paths.saveFilePath[1])));
            var written = SaveGameManager.LoadFromFile(Constants.Paths.saveFilePath[1], 1);
            Assert.Equal(MewGameFlags.NineLives, written.mewGameFlags);
            var save = SaveGameManager.Instance.currSaveSlot;
            Assert.Equal(1, save.saveSlotIndex);
            Assert.Equal(MewGameFlags.NineLives, save.mewGameFlags);
            Assert.Equal(SaveGameDifficulty.NORMAL, save.savedDifficulty);
            Assert.Equal(2, SaveGameManager.LoadFromFile(Constants.Paths.saveFilePath[0], 0).savedLevel);
            game.AssertNoException();
        }

        [Fact]
        public void CreditsOpenFromTheTitleMenuScrollAndABackPressClosesThemToTheMenu()
        {
            using var game = Launch();
            var menu = ToTitleMenu(game);
            var credits = GameRun.Contexts.gUI.creditsPanel.value;

            // Down past New Game and Options to the Credits.
            var down = Negative(Action.UI_Navigation_Mode_VertPanCamera);
            On(game, menu, down, down, Press(Action.Confirm));
            var screen = Screen<UICreditsScreen>();
            On(game, screen);
            Assert.True(credits.isShowing);
            var content = screen.transform.Find("Content") as UnityEngine.RectTransform;
            Assert.True(content.anchoredPosition.y > 0, "the credits scroll");
            Assert.False(menu.GetComponent<UnityEngine.CanvasGroup>().blocksRaycasts);

            // Back confirms the title's close button, which the credits screen hands to its back button, which hides the panel.
            On(game, screen, Press(Action.Interact_Cancel));
            Until(game, () => !credits.isShowing, "the credits close");
            Assert.Equal(0, content.anchoredPosition.y);
            On(game, menu);
            Assert.True(menu.GetComponent<UnityEngine.CanvasGroup>().blocksRaycasts);
            Assert.True(menu.creditsBtn.buttonState.HasFlag(UIButton.ButtonState.Selected));
            game.AssertNoException();
        }

        [Fact]
        public void TheLanguagePromptSavesTheChosenLocaleAndTheNextStartUsesItWithoutAsking()
        {
            Dictionary<string, byte[]> files;
            using (var game = Launch())
            {
                var languages = GameRun.Contexts.gUI.languagePanel.value;
                Until(game, () => languages.isShowing, "the language prompt shows");
                On(game, UnityEngine.Object.FindObjectOfType<LanguageSelectionPanel>(), Negative(Action.UI_Navigation_Mode_VertPanCamera), Press(Action.Confirm));
                Until(game, () => Screen<UIStartScreen>() != null, "the title loads");

                var settings = SaveGameManager.Instance.saveSettings;
                Assert.Equal("fr", LocalizationTools.locale.Identifier.Code);
                Assert.Equal("fr", settings.language);
                Assert.Equal(1, settings.languageIndex);
                Assert.False(languages.isShowing);
                files = PersistentFiles(game);
                Assert.Contains(files.Keys, f => f.EndsWith(Constants.Paths.saveSettingsFilePath));
                game.AssertNoException();
            }

            using var next = Launch(files);
            bool asked = false;
            GameRun.Contexts.gUI.languagePanel.value.onPanelShow.AddListener(() => asked = true);
            Until(next, () => Screen<UIStartScreen>() != null, "the title loads");
            Assert.False(asked);
            Assert.Equal("fr", LocalizationTools.locale.Identifier.Code);
            Assert.Equal("Vide", ScriptLocalizedTerms.EMPTY.TranslateOrDefault());
            next.AssertNoException();
        }

        [Fact]
        public void SavesInTheOldFolderAreMigratedAndTheTitleShowsTheMigrationMessageBeforeAskingForAButton()
        {
            Dictionary<string, byte[]> files;
            using (var game = new GameRun())
            {
                game.Frames(2);
                new SaveGameData(Constants.Paths.saveFilePath[0], 0) { isNewSave = false, savedLevel = 2 }.SaveToFile();
                files = PersistentFiles(game);
            }

            // The next start finds no save in its save folder, only in the one under the documents folder that the old version used.
            using var next = Launch(files, Path.Combine("home", "Documents"));
            var panel = GameRun.Contexts.gUI.saveMigrationMessagePanel.value;
            var start = ToStartScreen(next);
            Until(next, () => panel.GetUIPanelDisplayStatus(), "the migration message shows");
            Assert.True(File.Exists(Path.Combine(SaveFolder, Constants.Paths.saveFilePath[0])));
            Assert.Equal(2, SaveGameManager.Instance.saveSlots[0].savedLevel);
            Assert.Equal(ScriptLocalizedTerms.SAVE_MIGRATION.TranslateOrDefault(), panel.textMeshRef.text);
            Assert.False(start.pressToStartButtonPromptRoot.gameObject.activeSelf);

            // It holds for its reading time, then a confirm closes it and the title asks for a button.
            SystemConfirm(next);
            Assert.True(panel.GetUIPanelDisplayStatus());
            next.Frames((int)(panel.allowInputDelay * 60) + 30);
            SystemConfirm(next);
            Until(next, () => start.pressToStartButtonPromptRoot.gameObject.activeSelf, "the title asks for a button");
            Assert.False(panel.GetUIPanelDisplayStatus());
            Assert.False(ProjectStar.Main.SaveMigrated);
            next.AssertNoException();
        }
    }
}
