using System;
using System.Collections.Generic;
using System.IO;
using ProjectStar.Host;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace ProjectStar.Tests.Host
{
    public class StartTests
    {
        [Fact]
        public void MainStartsWithTheFirstSceneRunsItsGroupsAndQuitsWithoutAnException()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "assets"))) dir = dir.Parent;
            var run = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Program.UseFolders(Path.Combine(dir.FullName, "assets"), run);
            var exceptions = new List<string>();
            Application.LogCallback log = (condition, stack, type) => { if (type == LogType.Exception) exceptions.Add(condition + "\n" + stack); };
            Application.logMessageReceived += log;
            try
            {
                var main = Program.LoadFirstScene();
                Assert.NotNull(main);
                for (int i = 0; i < 10; i++) Engine.RunFrame();
                Assert.True(Contexts.sharedInstance.gameState.isInGame);
                Assert.True(Contexts.sharedInstance.view.hasCameraRoot);
                Engine.Quit();
                Assert.Empty(exceptions);
            }
            finally
            {
                Application.logMessageReceived -= log;
                if (Directory.Exists(run)) Directory.Delete(run, true);
            }
        }
    }
}
