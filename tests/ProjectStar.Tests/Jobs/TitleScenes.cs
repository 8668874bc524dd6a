using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Gardaro.Framework.FileSystem;
using ProjectStar.Host;
using ProjectStar.Localization;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

namespace ProjectStar.Tests.Jobs
{
    /// <summary>
    /// The title's scenes, which are not written: as each one loads, it gets the root objects it holds, read from
    /// TitleScenes.json as Unity's serializer reads a scene ("Title" with the splash logos, "LanguagePrompt", "Splash" with
    /// the title screens under their controller, "MainOverworld" with its scene controller, start portal and an autosave
    /// zone). The first scene's InitializeSceneController loads the title; input comes as a
    /// player's presses.
    /// </summary>
    static class TitleScenes
    {
        static readonly JsonElement Scenes = JsonDocument.Parse(File.ReadAllText(Path.Combine(GameRun.Assets, "..", "tests", "ProjectStar.Tests", "Jobs", "TitleScenes.json"))).RootElement;

        /// <summary>A new launch whose first scene loads the title; an earlier launch's persistent files, when given, are in its
        /// persistent folder (or under its home folder, where an older version kept them).</summary>
        public static GameRun Launch(Dictionary<string, byte[]> persistentFiles = null, string folder = "persistent")
        {
            var game = LoadFirstScene(persistentFiles, folder);
            SceneManager.sceneLoaded += Hold;
            new GameObject("InitializeSceneController").AddComponent<InitializeSceneController>();
            game.Frames(1);
            return game;
        }

        /// <summary>A new launch with an earlier launch's persistent files in the folder given, its first scene loaded.</summary>
        public static GameRun LoadFirstScene(Dictionary<string, byte[]> persistentFiles, string folder = "persistent")
        {
            var game = new GameRun(loadFirstScene: false);
            foreach (var file in persistentFiles ?? new Dictionary<string, byte[]>())
            {
                var path = Path.Combine(game.RunPath, folder, file.Key);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, file.Value);
            }
            Program.LoadFirstScene();
            return game;
        }

        /// <summary>The saves an earlier launch wrote through the game's own save files; a finished one has had the game's
        /// ending allow its conversion to New Game+.</summary>
        public static Dictionary<string, byte[]> EarlierSaves(params (int slot, int level, bool finished)[] saves)
        {
            using var game = new GameRun();
            game.Frames(2);
            foreach (var (slot, level, finished) in saves)
            {
                new SaveGameData(Constants.Paths.saveFilePath[slot], slot) { isNewSave = false, savedLevel = level, savedScene = "MainOverworld" }.SaveToFile();
                if (finished) Gardaro.ProjectStar.SaveGameExtensions.AllowNewGamePlusConversion(Constants.Paths.saveFilePath[slot]);
            }
            return PersistentFiles(game);
        }

        /// <summary>The files a launch keeps (saves, settings), by their path under its persistent folder.</summary>
        public static Dictionary<string, byte[]> PersistentFiles(GameRun game)
        {
            var root = Path.Combine(game.RunPath, "persistent");
            return Directory.GetFiles(root, "*", SearchOption.AllDirectories).ToDictionary(f => Path.GetRelativePath(root, f), File.ReadAllBytes);
        }

        /// <summary>The desktop file system's save folder.</summary>
        public static string SaveFolder => ((StandaloneFileSystem)GameRun.Contexts.framework.fileSystem.value).GetRootDirectoryPath();

        static void Hold(Scene scene, LoadSceneMode mode)
        {
            if (!Scenes.TryGetProperty(scene.name, out var roots)) return;
            foreach (var root in roots.EnumerateArray())
            {
                var prefab = JsonUtility.FromJson<GameObject>(root.GetRawText());
                prefab.SetActive(false);
                var go = (GameObject)Object.Instantiate(prefab);
                go.name = prefab.name;
                Layers(root, go.transform);
                SceneManager.MoveGameObjectToScene(go, scene);
                go.SetActive(true);
            }
        }

        // The layers the scene gives its objects by name (the prefab reader keeps none).
        static void Layers(JsonElement node, Transform t)
        {
            if (node.TryGetProperty("layer", out var layer)) t.gameObject.layer = LayerMask.NameToLayer(layer.GetString());
            if (node.TryGetProperty("children", out var children))
                for (int i = 0; i < children.GetArrayLength(); i++) Layers(children[i], t.GetChild(i));
        }

        public static T Screen<T>() where T : UIScreen => Object.FindObjectOfType<T>();

        /// <summary>Runs frames until the condition holds (at most a minute of play).</summary>
        public static void Until(GameRun game, Func<bool> condition, string what)
        {
            for (int i = 0; i < 3600 && !condition(); i++) game.Frames(1);
            Assert.True(condition(), what + "\n" + string.Join("\n", game.Exceptions));
        }

        /// <summary>Waits for the screen to show and take input, then presses the buttons given, as a player does.</summary>
        public static void On(GameRun game, UIScreen screen, params (int action, float value)[] presses)
        {
            Until(game, () => screen.isShowing && !screen.isAnimating && !GameRun.Contexts.gUI.isUIInputBlocked, screen.name + " shows");
            game.Frames(10);
            foreach (var (action, value) in presses)
            {
                ReInput.SetAxis(0, action, value);
                game.Frames(4);
                ReInput.SetAxis(0, action, 0);
                game.Frames(20);
            }
        }

        /// <summary>On to the title menu after a finished game: the title announces New Game+, then, as that message closes,
        /// the Mew Game; a system confirm closes each.</summary>
        public static UITitleMenuScreen ToTitleMenuPastTheUnlocks(GameRun game)
        {
            var menu = ToTitleMenu(game);
            var system = GameRun.Contexts.gUI.systemMessagePanel.value;
            foreach (var announced in new[] { ScriptLocalizedTerms.NEW_GAME_PLUS_UNLOCK, ScriptLocalizedTerms.MEW_GAME_UNLOCK })
            {
                Until(game, () => system.GetUIPanelDisplayStatus() && system.textMeshRef.text.StartsWith(announced.TranslateOrDefault()), announced + " shows");
                game.Frames(30);
                SystemConfirm(game);
            }
            Until(game, () => !system.GetUIPanelDisplayStatus(), "the announcements close");
            return menu;
        }

        /// <summary>The system confirm that closes a system message (it listens to the players' input itself).</summary>
        public static void SystemConfirm(GameRun game)
        {
            ReInput.SetButton(0, RewiredConsts.Action.System_Confirm, true);
            game.Frames(2);
            ReInput.SetButton(0, RewiredConsts.Action.System_Confirm, false);
            game.Frames(1);
        }

        public static (int, float) Press(int action) => (action, 1);
        public static (int, float) Negative(int action) => (action, -1);

        /// <summary>Through the splash and the language prompt (its first language when it asks) to the start screen.</summary>
        public static UIStartScreen ToStartScreen(GameRun game)
        {
            var languages = GameRun.Contexts.gUI.languagePanel.value;
            Until(game, () => languages.isShowing || Screen<UIStartScreen>() != null, "the language prompt or the title shows");
            if (languages.isShowing) On(game, Object.FindObjectOfType<LanguageSelectionPanel>(), Press(RewiredConsts.Action.Confirm));
            Until(game, () => Screen<UIStartScreen>() != null, "the title loads");
            return Screen<UIStartScreen>();
        }

        /// <summary>On to the title menu: any button at the start screen.</summary>
        public static UITitleMenuScreen ToTitleMenu(GameRun game)
        {
            var start = ToStartScreen(game);
            Until(game, () => start.pressToStartButtonPromptRoot.gameObject.activeSelf, "the start screen asks for a button");
            On(game, start, Press(RewiredConsts.Action.Confirm));
            return Screen<UITitleMenuScreen>();
        }
    }
}
