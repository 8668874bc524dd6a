using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace ProjectStar.Tests.UnityCore
{
    [Collection("Engine")]
    public class DataTests
    {
        class Config : ScriptableObject
        {
            [SerializeField] int level;
            public Vector3 spawn;
            public List<string> names;
            public int Level => level;
        }

        class Marker : MonoBehaviour { public int hits; public bool awake; void Awake() => awake = true; }

        [Fact]
        public void ResourcesLoadBuildsAPrefabThatStaysOutOfTheSceneUntilInstantiated()
        {
            var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "Thing.json"), "{\"$type\":\"GameObject\",\"name\":\"Thing\",\"components\":[{\"$type\":\"" + typeof(Marker).FullName + "\",\"hits\":2}],\"children\":[{\"name\":\"Child\"}]}");
            var old = Engine.AssetsPath;
            Engine.AssetsPath = dir;
            try
            {
                var prefab = (GameObject)Resources.Load("Thing");
                Assert.False(prefab.GetComponent<Marker>().awake);
                Assert.Null(GameObject.Find("Thing"));
                var copy = Object.Instantiate(prefab);
                Assert.True(copy.GetComponent<Marker>().awake);
                Assert.Equal(2, copy.GetComponent<Marker>().hits);
                Assert.NotNull(copy.transform.Find("Child"));
                Object.DestroyImmediate(copy);
            }
            finally { Engine.AssetsPath = old; Directory.Delete(dir, true); }
        }

        [Fact]
        public void ResourcesLoadFillsAFreshScriptableObjectFromItsJsonAndJsonUtilityRoundTrips()
        {
            var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(dir, "Configs"));
            File.WriteAllText(Path.Combine(dir, "Configs", "Main.json"), "{\"level\":3,\"spawn\":{\"x\":1,\"y\":2,\"z\":3},\"names\":[\"a\"]}");
            var old = Engine.AssetsPath;
            Engine.AssetsPath = dir;
            try
            {
                var c = Resources.Load<Config>("Configs/Main");
                Assert.Null(Resources.Load("Configs/Main"));
                Assert.Equal(3, c.Level);
                Assert.Equal(new Vector3(1, 2, 3), c.spawn);
                Assert.Equal("Main", c.name);
                Assert.NotSame(c, Resources.Load<Config>("Configs/Main"));
                Assert.Null(Resources.Load<Config>("Configs/Missing"));
                var back = ScriptableObject.CreateInstance<Config>();
                JsonUtility.FromJsonOverwrite(JsonUtility.ToJson(c), back);
                Assert.Equal(3, back.Level);
                Assert.Equal(new[] { "a" }, back.names);
            }
            finally { Engine.AssetsPath = old; Directory.Delete(dir, true); }
        }

        [Fact]
        public void PlayerPrefsAreKeptInTheirFile()
        {
            var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var old = Engine.PersistentDataPath;
            Engine.PersistentDataPath = dir;
            try
            {
                PlayerPrefs.SetInt("k", 5);
                PlayerPrefs.SetString("s", "x");
                PlayerPrefs.Save();
                Engine.PersistentDataPath = Path.Combine(dir, "other");
                Assert.False(PlayerPrefs.HasKey("k"));
                Engine.PersistentDataPath = dir;
                Assert.Equal(5, PlayerPrefs.GetInt("k"));
                Assert.Equal(0f, PlayerPrefs.GetFloat("k"));
                Assert.Equal("x", PlayerPrefs.GetString("s"));
            }
            finally { Engine.PersistentDataPath = old; Directory.Delete(dir, true); }
        }
    }
}
