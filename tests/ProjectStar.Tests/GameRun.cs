using System;
using System.Collections.Generic;
using System.IO;
using ProjectStar.Host;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace ProjectStar.Tests
{
    /// <summary>
    /// A new launch of the game as the host starts it: a fresh player (Engine.Reset, new Contexts), its own run folder,
    /// the first scene loaded (Program.LoadFirstScene) unless asked not to. Collects the exceptions the game logs;
    /// Dispose quits the player as the host does.
    /// </summary>
    public sealed class GameRun : IDisposable
    {
        public static readonly string Assets = FindAssets();
        public readonly string RunPath = Path.Combine(Path.GetTempPath(), "projectstar-" + Path.GetRandomFileName());
        public readonly List<string> Exceptions = new List<string>();
        public readonly Component Main;

        public GameRun(bool loadFirstScene = true)
        {
            Engine.Reset();
            // A new process starts with the game's statics at their defaults: no object pool, no migration seen, no autosave made,
            // no listener on the key and chest relays.
            ((System.Collections.IDictionary)typeof(ProjectStar.GameObjectPool).GetField("pools", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
            ProjectStar.Main.SaveMigrated = false;
            AutoSaveGameDataContainer.lastAutoSaveTime = 0;
            (Relays.keyEvents, Relays.chestEvents) = (new KeyEvents(), new ChestEvents());
            Contexts.sharedInstance = new Contexts();
            Program.UseFolders(Assets, RunPath);
            Application.logMessageReceived += Log;
            if (loadFirstScene) Main = Program.LoadFirstScene();
        }

        public static Contexts Contexts => Contexts.sharedInstance;

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++) Engine.RunFrame();
        }

        /// <summary>Asserts that the game logged no exception so far.</summary>
        public void AssertNoException() => Assert.True(Exceptions.Count == 0, string.Join("\n\n", Exceptions));

        void Log(string condition, string stack, LogType type)
        {
            if (type == LogType.Exception) Exceptions.Add(condition + "\n" + stack);
        }

        public void Dispose()
        {
            try { Engine.Quit(); }
            finally
            {
                Application.logMessageReceived -= Log;
                try { if (Directory.Exists(RunPath)) Directory.Delete(RunPath, true); } catch (IOException) { }
            }
        }

        static string FindAssets()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "assets"))) dir = dir.Parent;
            return Path.Combine(dir.FullName, "assets");
        }
    }
}
