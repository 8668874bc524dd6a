// The start: does Unity's part for the first scene (the objects it holds for ProjectStar.Main), then runs
// the Unity stand-in's player loop for the frames given on the command line and quits.
using System;
using System.Collections.Generic;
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

            // Input lines from standard input, when it is redirected: "<frame> <player> <ActionName> <value>", fed as
            // Unity's input devices would on that frame (frames count from 0), or "<frame> key <KeyCode> <1|0>", a keyboard key
            // pressed or released (player -1 below).
            var input = Console.IsInputRedirected ? ReadInput(Console.In) : new (int frame, int player, int action, float value)[0];
            for (int i = 0; i < frames && !Engine.HasQuit; i++)
            {
                foreach (var line in input.Where(l => l.frame == i))
                    if (line.player >= 0) Rewired.ReInput.SetAxis(line.player, line.action, line.value);
                    else if (line.value > 0) Rewired.ReInput.PressKey((KeyCode)line.action);
                    else Rewired.ReInput.ReleaseKey((KeyCode)line.action);
                Engine.RunFrame();
            }
            PrintState(main);
            Engine.Quit();
            Console.WriteLine($"[Host] ran {Time.frameCount} frames, {Mathf.RoundToInt(Time.fixedTime / Time.fixedDeltaTime)} fixed steps, {exceptions} exceptions");
            return exceptions == 0 ? 0 : 1;
        }

        /// <summary>What a screen would show at the end: the players, the input state, the scenes, the panels showing, and
        /// what Main runs: its system groups with the leaf systems inside their Features.</summary>
        static void PrintState(Component main)
        {
            var contexts = Contexts.sharedInstance;
            var state = contexts.gameState;
            foreach (var player in contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.PlayerId, GameMatcher.PlayerCharacter).NoneOf(GameMatcher.Inactive)).GetEntities().OrderBy(e => e.playerId.value))
            {
                var health = player.hasCombatAgent ? player.combatAgent.value.health : null;
                player.equippedItems.value.GetActiveWeapon(out var weapon);
                Console.WriteLine($"[Host] player {player.playerId.value + 1}: position {player.transform.value.position}, health {health?.currValue}/{health?.maxValue}, " +
                    $"mana {(player.hasMana ? player.mana.value.currValue + "/" + player.mana.value.maxValue : "-")}, level {(state.hasLevel ? state.level.value : 0)}, " +
                    $"exp {(state.hasExperience ? state.experience.value.currValue + "/" + state.experience.value.maxValue : "-")}, gold {(state.hasGold ? state.gold.value.currValue : 0)}, " +
                    $"crystals {(state.hasCrystal ? state.crystal.value.currValue : 0)}, weapon {weapon?.itemData.Guid ?? "-"}, " +
                    $"commands [{string.Join(", ", player.GetComponentIndices().Select(i => player.contextInfo.componentNames[i]).Where(n => n.EndsWith("Command")))}]");
            }
            var axes = contexts.input.GetGroup(InputMatcher.InputAxis).GetEntities().OrderBy(e => e.inputAxis.playerId).Select(e => $"player {e.inputAxis.playerId + 1} axis ({e.inputAxis.x}, {e.inputAxis.y})");
            if (contexts.view.hasCameraRoot)
                Console.WriteLine($"[Host] camera: position {contexts.view.cameraRoot.value.mainCam.transform.position}, following {contexts.view.cameraRoot.value.virtualCam.Follow?.name ?? "nothing"}");
            Console.WriteLine($"[Host] input state: {contexts.input.GetCurrentInputState()}, {string.Join(", ", axes)}");
            var scenes = Enumerable.Range(0, UnityEngine.SceneManagement.SceneManager.sceneCount).Select(i => UnityEngine.SceneManagement.SceneManager.GetSceneAt(i).name);
            Console.WriteLine($"[Host] loaded scenes: {string.Join(", ", scenes)}");
            var panels = contexts.gUI.GetEntitiesWithUIPanelDisplayStatus(true).Select(e => e.ToString());
            Console.WriteLine($"[Host] panels showing: {(panels.Any() ? string.Join(", ", panels) : "none")}");
            foreach (var group in main.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => typeof(Entitas.Systems).IsAssignableFrom(f.FieldType)))
            {
                var systems = (Entitas.Systems)group.GetValue(main);
                Console.WriteLine($"[Host] {group.FieldType.Name}: {(systems == null ? "not built" : Leaves(systems, "_executeSystems").Count() + " executing systems of " + Leaves(systems, null).Count())}");
            }
        }

        // The systems inside a group's Features (of one phase's list, or of all four), the Features themselves left out.
        static IEnumerable<object> Leaves(Entitas.Systems systems, string list) =>
            (list == null ? new[] { "_initializeSystems", "_executeSystems", "_cleanupSystems", "_tearDownSystems" } : new[] { list })
            .SelectMany(name => ((System.Collections.IEnumerable)typeof(Entitas.Systems).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(systems)).Cast<object>())
            .SelectMany(s => s is Entitas.Systems inner ? Leaves(inner, list) : new[] { s }).Distinct();

        /// <summary>The input lines; action names are those of RewiredConsts.Action, value 1/0 for a button, -1..1 for an axis;
        /// a key line names a UnityEngine.KeyCode, 1 to press it, 0 to release it.
        /// A line that is not blank and not understood is said (by its number) and skipped.</summary>
        static (int frame, int player, int action, float value)[] ReadInput(TextReader reader)
        {
            var actions = typeof(RewiredConsts.Action).GetFields().ToDictionary(f => f.Name, f => (int)f.GetRawConstantValue(), StringComparer.OrdinalIgnoreCase);
            var lines = reader.ReadToEnd().Split('\n');
            var input = new List<(int, int, int, float)>();
            int frame = 0;
            float value = 0;
            for (int n = 0; n < lines.Length; n++)
            {
                var w = lines[n].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (w.Length == 0) continue;
                bool timed = w.Length == 4 && int.TryParse(w[0], out frame) && float.TryParse(w[3], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value);
                if (timed && w[1] == "key" && !int.TryParse(w[2], out _) && Enum.TryParse<KeyCode>(w[2], true, out var key))
                    input.Add((frame, -1, (int)key, value));
                else if (timed && int.TryParse(w[1], out var player) && Rewired.ReInput.players.GetPlayer(player) != null
                    && (actions.TryGetValue(w[2], out var action) || int.TryParse(w[2], out action)))
                    input.Add((frame, player, action, value));
                else Console.WriteLine($"[Host] input line {n + 1} not understood, skipped: {lines[n].Trim()}");
            }
            return input.ToArray();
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

        /// <summary>The objects of the first scene, as Unity loads them: Main with the GameObjectManager and DevMain, and in
        /// its hierarchy the camera rig, its players and the invisible wall, which leave it as it wakes (Main keeps itself
        /// across scene loads, and what leaves its hierarchy stays where it was, so the Single-mode load of the title
        /// keeps them all); returns Main, or null while it is not built.</summary>
        public static Component LoadFirstScene()
        {
            var game = Assembly.Load("ProjectStar");
            var mainType = game.GetType("ProjectStar.Main");
            if (mainType == null) return null;

            // Main and what it holds, filled as Unity's serializer fills them, wake together once Main is active; Main
            // wakes first, as the players' OnEnable reads the game state its Awake sets up. The second player starts
            // inactive, and the GameObjectManager holds its prefab databases.
            var mainObject = new GameObject("Main");
            mainObject.SetActive(false);

            // The camera rig and its main camera register themselves with the view context; the systems' Initialize
            // reads them.
            var cameraRoot = Child(mainObject, "CameraRoot");
            var camera = Child(cameraRoot, "Main Camera").AddComponent<Camera>();
            camera.tag = "MainCamera";
            camera.gameObject.AddComponent<Cinemachine.CinemachineBrain>();
            var cameraBehaviour = Add(camera.gameObject, game.GetType("MainCameraBehaviour", true), ("cam", camera), ("isMainCamera", true));
            Set(cameraBehaviour, "impulseSource", camera.GetComponent<Cinemachine.CinemachineImpulseSource>());
            // The virtual camera follows the target group, whose members are the players that play (player 1 here; the
            // second joins it when it is added, SpawnPlayerSystem).
            var targetGroup = Child(cameraRoot, "TargetGroup").AddComponent<Cinemachine.CinemachineTargetGroup>();
            var virtualCamera = Child(cameraRoot, "CM vcam").AddComponent<Cinemachine.CinemachineVirtualCamera>();
            virtualCamera.gameObject.AddComponent<Cinemachine.CinemachineTransposer>();
            virtualCamera.Follow = targetGroup.transform;
            Add(cameraRoot, game.GetType("CameraRootBehaviour", true),
                ("mainCam", camera), ("virtualCam", virtualCamera), ("targetGroup", targetGroup),
                ("wideScreenBlocker", Child(cameraRoot, "WideScreenBlocker")),
                ("foregroundImage", Child(cameraRoot, "Foreground").AddComponent<UnityEngine.UI.Image>()));

            var p1 = (GameObject)Object.Instantiate(Engine.LoadAsset("Prefabs/Player1", typeof(GameObject)), mainObject.transform);
            var p2 = (GameObject)Object.Instantiate(Engine.LoadAsset("Prefabs/Player2", typeof(GameObject)), mainObject.transform);
            p1.name = "Player1";
            p2.name = "Player2";
            Add(mainObject, mainType, ("p1", p1), ("p2", p2));
            var managerType = game.GetType("ProjectStar.GameObjectManager", true);
            var databases = Array.CreateInstance(managerType.GetField("databases").FieldType.GetElementType(), 1);
            databases.SetValue(Engine.LoadAsset("PrefabDatabase", databases.GetType().GetElementType()), 0);
            Add(mainObject, managerType, ("databases", databases));
            Add(mainObject, game.GetType("ProjectStar.DevMain", true));
            targetGroup.AddMember(p1.transform, 1, 0);

            // The invisible wall that keeps the players on screen.
            var wall = (GameObject)Object.Instantiate(Engine.LoadAsset("Prefabs/InvisibleWall", typeof(GameObject)), mainObject.transform);
            wall.name = "InvisibleWall";
            mainObject.SetActive(true);
            foreach (var root in new[] { cameraRoot, p1, p2, wall }) root.transform.SetParent(null);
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
