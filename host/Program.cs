// The start: does Unity's part for the first scene (the objects it holds for ProjectStar.Main), then runs
// the Unity stand-in's player loop for the frames given on the command line and quits.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using Object = UnityEngine.Object;

namespace ProjectStar.Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int frames = args.Length > 0 ? int.Parse(args[0]) : 180;
            string root = Directory.GetCurrentDirectory();
            UseFolders(Path.Combine(root, "assets"), Path.Combine(root, "run"));

            int exceptions = 0;
            Application.logMessageReceived += (condition, stack, type) => { if (type == LogType.Exception) exceptions++; };

            var main = LoadFirstScene();
            if (main == null)
            {
                Console.WriteLine($"[Host] ProjectStar.Main is not built yet; {Assembly.Load("ProjectStar").GetTypes().Length} game types built");
                return 0;
            }

            for (int i = 0; i < frames && !Engine.HasQuit; i++)
            {
                Engine.RunFrame();
            }
            // What Main runs: its system groups and how many systems each executes every frame (fixed-step ones per fixed step).
            foreach (var group in main.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => typeof(Entitas.Systems).IsAssignableFrom(f.FieldType)))
            {
                var systems = (Entitas.Systems)group.GetValue(main);
                var executing = systems == null ? 0 : ((System.Collections.ICollection)typeof(Entitas.Systems).GetField("_executeSystems", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(systems)).Count;
                Console.WriteLine($"[Host] {group.FieldType.Name}: {(systems == null ? "not built" : executing + " executing systems")}");
            }
            Engine.Quit();
            Console.WriteLine($"[Host] ran {Time.frameCount} frames, {Mathf.RoundToInt(Time.fixedTime / Time.fixedDeltaTime)} fixed steps, {exceptions} exceptions");
            return exceptions == 0 ? 0 : 1;
        }

        /// <summary>Assets are read from assetsPath; saves, settings and the player log go under runPath, never the user's home.</summary>
        public static void UseFolders(string assetsPath, string runPath)
        {
            Engine.AssetsPath = assetsPath;
            Engine.PersistentDataPath = Path.Combine(runPath, "persistent");
            Engine.ConsoleLogPath = Path.Combine(runPath, "Player.log");
            // The desktop file system keeps saves under the user's data folders: point them at the run folder.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Engine.PersistentDataPath);
            Environment.SetEnvironmentVariable("HOME", Path.Combine(runPath, "home"));
            Directory.CreateDirectory(Engine.PersistentDataPath);
            Directory.CreateDirectory(Path.Combine(runPath, "home"));
        }

        /// <summary>The objects of the first scene, as Unity loads them; returns Main, or null while it is not built.</summary>
        public static Component LoadFirstScene()
        {
            var game = Assembly.Load("ProjectStar");
            var mainType = game.GetType("ProjectStar.Main");
            if (mainType == null) return null;

            // The first scene, its objects filled as Unity's serializer fills them. The camera rig and its main camera
            // register themselves with the view context; the systems' Initialize reads them.
            var cameraRoot = new GameObject("CameraRoot");
            cameraRoot.SetActive(false);
            var camera = Child(cameraRoot, "Main Camera").AddComponent<Camera>();
            camera.tag = "MainCamera";
            camera.gameObject.AddComponent<Cinemachine.CinemachineBrain>();
            var cameraBehaviour = Add(camera.gameObject, game.GetType("MainCameraBehaviour", true), ("cam", camera), ("isMainCamera", true));
            Set(cameraBehaviour, "impulseSource", camera.GetComponent<Cinemachine.CinemachineImpulseSource>());
            var virtualCamera = Child(cameraRoot, "CM vcam").AddComponent<Cinemachine.CinemachineVirtualCamera>();
            virtualCamera.gameObject.AddComponent<Cinemachine.CinemachineTransposer>();
            Add(cameraRoot, game.GetType("CameraRootBehaviour", true),
                ("mainCam", camera), ("virtualCam", virtualCamera),
                ("targetGroup", Child(cameraRoot, "TargetGroup").AddComponent<Cinemachine.CinemachineTargetGroup>()),
                ("wideScreenBlocker", Child(cameraRoot, "WideScreenBlocker")),
                ("foregroundImage", Child(cameraRoot, "Foreground").AddComponent<UnityEngine.UI.Image>()));
            cameraRoot.SetActive(true);

            // Main with its two players (the second one starts inactive), and the GameObjectManager under it with its
            // prefab databases. Main wakes first: the players' OnEnable reads the game state its Awake sets up.
            var waiting = new GameObject("Players");
            waiting.SetActive(false);
            var p1 = (GameObject)Object.Instantiate(Engine.LoadAsset("Prefabs/Player1", typeof(GameObject)), waiting.transform);
            var p2 = (GameObject)Object.Instantiate(Engine.LoadAsset("Prefabs/Player2", typeof(GameObject)), waiting.transform);
            p1.name = "Player1";
            p2.name = "Player2";
            var mainObject = new GameObject("Main");
            mainObject.SetActive(false);
            Add(mainObject, mainType, ("p1", p1), ("p2", p2));
            var managerType = game.GetType("ProjectStar.GameObjectManager", true);
            var databases = Array.CreateInstance(managerType.GetField("databases").FieldType.GetElementType(), 1);
            databases.SetValue(Engine.LoadAsset("PrefabDatabase", databases.GetType().GetElementType()), 0);
            Add(mainObject, managerType, ("databases", databases));
            mainObject.SetActive(true);
            p1.transform.SetParent(null);
            p2.transform.SetParent(null);
            Object.Destroy(waiting);
            // The invisible wall that keeps the players on screen.
            Object.Instantiate(Engine.LoadAsset("Prefabs/InvisibleWall", typeof(GameObject))).name = "InvisibleWall";
            return mainObject.GetComponent(mainType);
        }

        static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform, false);
            return child;
        }

        // A scene component with its serialized fields set (the object is still inactive, so it has not woken).
        static Component Add(GameObject go, Type type, params (string field, object value)[] fields)
        {
            var component = go.AddComponent(type);
            foreach (var (field, value) in fields) Set(component, field, value);
            return component;
        }

        static void Set(Component component, string field, object value)
            => component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
    }
}
