using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ProjectStar.Host;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace ProjectStar.Tests.Jobs
{
    /// <summary>Options, key rebinding, controller and audio: through the options panel the game spawns at start.</summary>
    public class OptionsAndAudioTests
    {
        [Fact]
        public void ChangedVolumesReachTheMixerAndApplySavesThemForTheNextStart()
        {
            // Declared outside the first run so the snapshot outlives that run's disposal.
            Dictionary<string, byte[]> saved;
            using (var game = new GameRun())
            {
                var options = OpenOptions(game);
                var music = options.transform.Find("Anchor/Options/MusicVolume").GetComponent<UISlider>();
                // Five decrements leave the music at 0.5 (checked after restart). The mixer takes
                // decibels: 20·log10(0.5) ≈ -6.02.
                for (int i = 0; i < 5; i++) Click(music.decrementButton);
                game.Frames(1);
                Assert.Equal(20f * Mathf.Log10(0.5f), MixerVolume("MusicVolume"), 2);

                Click(options.transform.Find("Anchor/Options/ApplyChanges").GetComponent<UIButton>());
                Assert.NotNull(SavedFile(game, "cq3_settings.dat"));
                // Taken after Apply, so it holds the written settings file.
                saved = Snapshot(game);
                game.AssertNoException();
            }

            using var next = Restart(saved);
            next.Frames(3);
            Assert.Equal(0.5f, SaveGameManager.Instance.saveSettings.musicVolume, 3);
            // The saved value is read back, and it is also pushed to the mixer at start.
            Assert.Equal(20f * Mathf.Log10(0.5f), MixerVolume("MusicVolume"), 2);
            next.AssertNoException();
        }

        [Fact]
        public void AKeyReboundIsSavedToTheKeybindsFileAndReadBackOnTheNextStart()
        {
            Dictionary<string, byte[]> saved;
            using (var game = new GameRun())
            {
                // In play, the default keyboard map's roll key rolls.
                game.Frames(5);
                // Space must roll first, so that its later failure shows the rebind replaced it.
                Assert.True(Rolls(game, KeyCode.Space));
                var options = OpenKeyBinds(game);
                Rebind(game, options, RewiredConsts.Action.Interact, KeyCode.Return);
                Rebind(game, options, RewiredConsts.Action.Roll, KeyCode.R);

                // The UI's confirm (map category 2) follows interact, holding Return once, and keeps the left mouse button (element 3).
                Assert.Equal(new[] { KeyCode.Return }, Keys(RewiredConsts.Action.Interact));
                Assert.Equal(new[] { KeyCode.Return }, Keys(RewiredConsts.Action.Confirm, 2));
                Assert.Contains(Map(ControllerType.Mouse, 2).AllMaps, m => m.actionId == RewiredConsts.Action.Confirm && m.elementIdentifierId == 3);
                Assert.NotNull(SavedFile(game, "cq3_keybinds.dat"));
                saved = Snapshot(game);
                game.AssertNoException();
            }

            using var next = Restart(saved);
            next.Frames(3);
            Assert.Equal(new[] { KeyCode.Return }, Keys(RewiredConsts.Action.Interact));
            Assert.Equal(new[] { KeyCode.Return }, Keys(RewiredConsts.Action.Confirm, 2));
            // In play, the new roll key rolls and the old one no longer does.
            Assert.False(Rolls(next, KeyCode.Space));
            Assert.True(Rolls(next, KeyCode.R));
            next.AssertNoException();
        }

        [Fact]
        public void AKeyBoundToAnotherActionOrProhibitedIsNotRebound()
        {
            using var game = new GameRun();
            var options = OpenKeyBinds(game);
            Rebind(game, options, RewiredConsts.Action.Roll, KeyCode.R);
            game.Frames(100);
            // R now belongs to roll, so binding it to basic attack must change nothing. Escape
            // must be refused as well.
            Rebind(game, options, RewiredConsts.Action.BasicAttack, KeyCode.R);
            game.Frames(100);
            Rebind(game, options, RewiredConsts.Action.BasicAttack, KeyCode.Escape);

            Assert.Equal(new[] { KeyCode.R }, Keys(RewiredConsts.Action.Roll));
            // Basic attack keeps its default key J.
            Assert.Equal(new[] { KeyCode.J }, Keys(RewiredConsts.Action.BasicAttack));
            game.AssertNoException();
        }

        [Fact]
        public void AJoystickConnectedIsAssignedAndTheRumbleOptionReachesTheInput()
        {
            using var game = new GameRun();
            game.Frames(3);
            // A fresh Guid makes this joystick new to the input manager.
            var joystick = ReInput.ConnectJoystick("Pad", Guid.NewGuid());
            game.Frames(1);
            Assert.Contains(joystick, ReInput.players.GetPlayer(0).controllers.Joysticks);

            var options = OpenOptions(game);
            Click(options.transform.Find("Anchor/Options/Rumble").GetComponent<UISlider>().decrementButton);
            game.Frames(1);
            // One decrement of the rumble slider lands the vibration sensitivity at 0.9.
            Assert.Equal(0.9f, GameRun.Contexts.input.inputVibrationSensitivity.value, 3);
            game.AssertNoException();
        }

        [Fact]
        public void AButtonPressedPlaysItsSoundOnAPooledSource()
        {
            using var game = new GameRun();
            var options = OpenOptions(game);
            // The Apply button is clicked only as a button that plays the select sound.
            Click(options.transform.Find("Anchor/Options/ApplyChanges").GetComponent<UIButton>());
            game.Frames(1);

            var clip = GameConfig.Instance.audioConfig.uiButtonSelect.list[0].clip;
            Assert.NotNull(clip);
            Assert.Contains(GameRun.Contexts.audio.GetGroup(AudioMatcher.AudioSourceId).GetEntities(), e => e.audioSource.value.clip == clip);
            game.AssertNoException();
        }

        [Fact]
        public void OpeningTheInventoryPlaysItsSoundOnAPooledSource()
        {
            using var game = Scenes.Launch();
            var sound = GameConfig.Instance.audioConfig.inventoryOpen;
            var played = new List<AudioSource>();
            // Subscribed before the press so the single play is caught. Assert.Single then proves
            // the sound played exactly once.
            GameRun.Contexts.audio.GetGroup(AudioMatcher.AllOf(AudioMatcher.SoundData, AudioMatcher.AudioSource)).OnEntityAdded += (g, e, i, c) => { if (e.soundData.value == sound) played.Add(e.audioSource.value); };

            Scenes.Press(game, RewiredConsts.Action.InventoryScreen);
            // Gives the panel time to finish showing before its state is checked.
            game.Frames(60);
            Assert.True(GameRun.Contexts.gUI.inventoryPanel.value.isShowing);
            var source = Assert.Single(played);
            // The playing source must be one held by a pooled source entity.
            Assert.Contains(GameRun.Contexts.audio.GetGroup(AudioMatcher.AudioSourceId).GetEntities(), e => e.audioSource.value == source);
            game.AssertNoException();
        }

        // The title menu's part: it shows the options panel the game spawned at start.
        static OptionsControllerPanel OpenOptions(GameRun game)
        {
            game.Frames(3);
            var options = GameRun.Contexts.gUI.optionsPanel.value;
            options.activationBtns.Clear();
            options.Show(null);
            game.Frames(3);
            return options;
        }

        // A mouse click, as the event system delivers it.
        static void Click(UIButton button) => button.OnPointerDown(new PointerEventData(EventSystem.current));

        static float MixerVolume(string name)
        {
            // GetFloat returns false for a name the mixer does not expose, so a wrong name fails
            // here and not as a wrong number.
            Assert.True(GameRun.Contexts.audio.audioMixer.audioMixer.GetFloat(name, out var value));
            return value;
        }

        static OptionsControllerPanel OpenKeyBinds(GameRun game)
        {
            var options = OpenOptions(game);
            Click(options.transform.Find("Anchor/Tabs/KeyBinds").GetComponent<UIButton>());
            game.Frames(3);
            return options;
        }

        // Clicks the action's binding button, then presses the key.
        static void Rebind(GameRun game, OptionsControllerPanel options, int actionId, KeyCode key)
        {
            // Single throws unless the tab has exactly one bind button for the action.
            Click(options.GetComponentsInChildren<InputActionBindButton>().Single(b => b.Action.id == actionId));
            game.Frames(2);
            ReInput.PressKey(key);
            game.Frames(2);
        }

        // Presses and releases the key on the keyboard; true when it started a roll of player 1.
        static bool Rolls(GameRun game, KeyCode key)
        {
            ReInput.PressKey(key);
            game.Frames(2);
            // Read while the key is still held. It is released afterwards so the next call starts
            // from an unpressed key.
            bool rolled = GameRun.Contexts.game.GetEntityWithPlayerId(0).hasRollCommand;
            ReInput.ReleaseKey(key);
            game.Frames(2);
            return rolled;
        }

        /// <summary>
        /// Player 0's first keyboard or mouse map, layout 0, in the given category.
        /// </summary>
        static ControllerMap Map(ControllerType type, int category) => ReInput.players.GetPlayer(0).controllers.maps.GetMap(type, 0, category, 0);

        static KeyCode[] Keys(int actionId, int category = (int)DefaultActionCategoriesIds.ActionGroups) =>
            Map(ControllerType.Keyboard, category).AllMaps.Where(m => m.actionId == actionId).Select(m => m.keyCode).ToArray();

        /// <summary>
        /// Searches every folder under the run. It gives null when the file is absent, so NotNull
        /// catches a missing save.
        /// </summary>
        static string SavedFile(GameRun game, string name) => Directory.GetFiles(game.RunPath, name, SearchOption.AllDirectories).FirstOrDefault();

        static Dictionary<string, byte[]> Snapshot(GameRun game) =>
            Directory.GetFiles(Path.Combine(game.RunPath, "persistent"), "*", SearchOption.AllDirectories).ToDictionary(f => Path.GetRelativePath(game.RunPath, f), File.ReadAllBytes);

        // The next start of the game, on the files the last one saved.
        static GameRun Restart(Dictionary<string, byte[]> saved)
        {
            // The first scene is not loaded yet, so the files are in place before the game reads
            // them at start.
            var game = new GameRun(loadFirstScene: false);
            foreach (var (path, bytes) in saved)
            {
                var file = Path.Combine(game.RunPath, path);
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllBytes(file, bytes);
            }
            Program.LoadFirstScene();
            return game;
        }
    }
}
