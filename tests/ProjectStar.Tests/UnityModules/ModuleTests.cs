using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

namespace ProjectStar.Tests.UnityModules
{
    public class ModuleTestConfig : ScriptableObject
    {
        public int lives = 3;
        public string title = "default";
        [SerializeField] float speed = 1f;
        public float Speed => speed;
    }

    public class ModuleTestSettings : ScriptableObject
    {
        public int volume = 7;
    }

    [Collection("Unity engine")]
    public class ModuleTests
    {
        [Fact]
        public void AddressableConfigIsFilledFromItsDataFileOrLeftAtItsDefaults()
        {
            var dir = Path.Combine(Path.GetTempPath(), "modules-" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            var old = Engine.AssetsPath;
            Engine.AssetsPath = dir;
            try
            {
                File.WriteAllText(Path.Combine(dir, "ModuleTestConfig.json"), "{\"lives\": 9, \"title\": \"from file\", \"speed\": 2.5}");

                var config = AddressableSingletonScriptableObject<ModuleTestConfig>.Instance;
                Assert.Equal(9, config.lives);
                Assert.Equal("from file", config.title);
                Assert.Equal(2.5f, config.Speed);
                Assert.Same(config, AddressableSingletonScriptableObject<ModuleTestConfig>.Instance);

                var settings = AddressableSingletonScriptableObject<ModuleTestSettings>.Instance;
                Assert.NotNull(settings);
                Assert.Equal(7, settings.volume);
            }
            finally { Engine.AssetsPath = old; Directory.Delete(dir, true); }
        }

        [Fact]
        public void SceneLoadRaisesSceneLoadedNextFrameAndASingleLoadUnloadsTheOthers()
        {
            var loaded = new List<(string, LoadSceneMode)>();
            var unloaded = new List<string>();
            UnityEngine.Events.UnityAction<Scene, LoadSceneMode> onLoaded = (scene, mode) => loaded.Add((scene.name, mode));
            UnityEngine.Events.UnityAction<Scene> onUnloaded = scene => unloaded.Add(scene.name);
            SceneManager.sceneLoaded += onLoaded;
            SceneManager.sceneUnloaded += onUnloaded;
            try
            {
                var handle = Addressables.LoadSceneAsync("Assets/Scenes/ModuleSceneA.unity", LoadSceneMode.Additive);
                string completedWith = null;
                handle.Completed += h => completedWith = h.Result.Scene.name;
                // The load finishes on the next frame, so a caller can still record the operation first.
                Assert.Empty(loaded);

                Engine.RunFrame();
                Assert.Equal(new[] { ("ModuleSceneA", LoadSceneMode.Additive) }, loaded);
                Assert.Equal("ModuleSceneA", completedWith);
                Assert.True(SceneManager.GetSceneByName("ModuleSceneA").isLoaded);

                var op = SceneManager.LoadSceneAsync("ModuleSceneB");
                Engine.RunFrame();
                Assert.True(op.isDone);
                Assert.Contains("ModuleSceneA", unloaded);
                Assert.False(SceneManager.GetSceneByName("ModuleSceneA").IsValid());
                Assert.Equal("ModuleSceneB", SceneManager.GetActiveScene().name);
                Assert.Equal(("ModuleSceneB", LoadSceneMode.Single), loaded[1]);
            }
            finally
            {
                SceneManager.sceneLoaded -= onLoaded;
                SceneManager.sceneUnloaded -= onUnloaded;
            }
        }
    }
}
