// Stand-in for Rewired's entry point (Rewired.ReInput, Rewired.InputManager): players, controllers, mapping, and a feed through which the host plays the devices.
using System;
using System.Collections.Generic;
using System.Linq;
using Rewired.Data;
using UnityEngine;

namespace Rewired
{
    /// <summary>
    /// Rewired's static access. No device is read: the host feeds each player's actions with
    /// <see cref="SetButton"/> and <see cref="SetAxis"/> (the values hold until fed again and take
    /// effect on the next frame), presses and releases keyboard keys with <see cref="PressKey"/> and
    /// <see cref="ReleaseKey"/>, and plugs joysticks in and out with <see cref="ConnectJoystick"/>
    /// and <see cref="DisconnectJoystick"/>.
    /// </summary>
    public static class ReInput
    {
        public const int SystemPlayerId = 9999999;

        public static PlayerHelper players { get; private set; } = new PlayerHelper();
        public static ControllerHelper controllers { get; private set; } = new ControllerHelper();
        public static MappingHelper mapping { get; private set; } = new MappingHelper();
        public static UserDataStore userDataStore { get; internal set; }

        public static event Action<ControllerStatusChangedEventArgs> ControllerConnectedEvent;
        public static event Action<ControllerStatusChangedEventArgs> ControllerPreDisconnectEvent;
        public static event Action<ControllerStatusChangedEventArgs> ControllerDisconnectedEvent;
        /// <summary>Raised each frame before the players' input events.</summary>
        public static event Action InputSourceUpdateEvent;

        public static void SetButton(int playerId, int actionId, bool pressed, ControllerType source = ControllerType.Keyboard) =>
            SetAxis(playerId, actionId, pressed ? 1f : 0f, source);

        public static void SetAxis(int playerId, int actionId, float value, ControllerType source = ControllerType.Keyboard)
        {
            InputManager.Ensure();
            players.GetPlayer(playerId).Feed(actionId, value, source);
        }

        /// <summary>Presses a keyboard key: an InputMapper listening for a keyboard binding binds it; else the key is down
        /// until released, and drives the actions the keyboard maps of the player holding the keyboard bind it to.</summary>
        public static void PressKey(KeyCode key)
        {
            InputManager.Ensure();
            if (!InputMapper.Press(key)) controllers.Keyboard.SetKey(key, true);
        }

        public static void ReleaseKey(KeyCode key) => controllers.Keyboard.SetKey(key, false);

        public static Joystick ConnectJoystick(string name, Guid hardwareTypeGuid)
        {
            var joystick = controllers.Add(name, hardwareTypeGuid);
            ControllerConnectedEvent?.Invoke(new ControllerStatusChangedEventArgs(joystick));
            return joystick;
        }

        public static void DisconnectJoystick(Joystick joystick)
        {
            var args = new ControllerStatusChangedEventArgs(joystick);
            ControllerPreDisconnectEvent?.Invoke(args);
            controllers.Remove(joystick);
            ControllerDisconnectedEvent?.Invoke(args);
        }

        // A new launch of the player (Engine.Reset): no feed, joystick, store or handler is left.
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void HookReset() => UnityEngine.StandIn.Engine.Resetting += () =>
        {
            players = new PlayerHelper(); controllers = new ControllerHelper(); mapping = new MappingHelper(); userDataStore = null;
            ControllerConnectedEvent = ControllerPreDisconnectEvent = ControllerDisconnectedEvent = null; InputSourceUpdateEvent = null;
        };

        internal static void Update()
        {
            InputSourceUpdateEvent?.Invoke();
            foreach (var player in players.AllPlayers) player.FireEvents(UpdateLoopType.Update);
        }

        public class PlayerHelper
        {
            readonly List<Player> all = new List<Player>();

            internal PlayerHelper()
            {
                // Two players (player 1 and player 2), keyboard and mouse with the first.
                all.Add(new Player(0, "Player0"));
                all.Add(new Player(1, "Player1"));
                all.Add(new Player(SystemPlayerId, "System"));
                all[0].controllers.hasKeyboard = all[0].controllers.hasMouse = true;
            }

            public int playerCount => all.Count - 1;
            public IList<Player> Players => GetPlayers(false);
            public IList<Player> AllPlayers => GetPlayers(true);

            public IList<Player> GetPlayers(bool includeSystemPlayer) => all.Where(p => includeSystemPlayer || p.id != SystemPlayerId).ToList();

            public Player GetPlayer(int playerId) => all.FirstOrDefault(p => p.id == playerId);

            public Player GetSystemPlayer() => GetPlayer(SystemPlayerId);
        }

        public class ControllerHelper
        {
            readonly List<Joystick> joysticks = new List<Joystick>();
            readonly List<CustomController> customs = new List<CustomController>();
            int nextJoystickId;

            public Keyboard Keyboard { get; } = new Keyboard { id = 0, name = "Keyboard", type = ControllerType.Keyboard };
            public Mouse Mouse { get; } = new Mouse { id = 0, name = "Mouse", type = ControllerType.Mouse };
            public IList<Joystick> Joysticks => joysticks.ToList();
            public int joystickCount => joysticks.Count;

            IEnumerable<Controller> All => new Controller[] { Keyboard, Mouse }.Concat(joysticks).Concat(customs);

            internal Joystick Add(string name, Guid hardwareTypeGuid)
            {
                var joystick = new Joystick { id = nextJoystickId++, name = name, type = ControllerType.Joystick, hardwareTypeGuid = hardwareTypeGuid };
                joysticks.Add(joystick);
                return joystick;
            }

            internal void Remove(Joystick joystick)
            {
                joysticks.Remove(joystick);
                foreach (var player in players.AllPlayers) player.controllers.Remove(joystick);
            }

            public Controller GetController(ControllerType type, int controllerId) => All.FirstOrDefault(c => c.type == type && c.id == controllerId);

            public T GetController<T>(int controllerId) where T : Controller => All.OfType<T>().FirstOrDefault(c => c.id == controllerId);

            public Controller GetLastActiveController() => players.AllPlayers.Select(p => p.controllers.GetLastActiveController()).FirstOrDefault(c => c != null);

            public bool GetAnyButtonDown() => players.AllPlayers.Any(p => p.AnyButton(true));

            public bool GetAnyButtonUp() => players.AllPlayers.Any(p => p.AnyButton(false));

            public bool IsJoystickAssigned(Joystick joystick) => players.AllPlayers.Any(p => p.controllers.ContainsController(joystick));

            public bool IsJoystickAssignedToPlayer(int joystickId, int playerId)
            {
                var player = players.GetPlayer(playerId);
                return player != null && player.controllers.ContainsController(ControllerType.Joystick, joystickId);
            }

            public bool IsControllerAssigned(ControllerType type, Controller controller) => players.AllPlayers.Any(p => p.controllers.ContainsController(controller));

            /// <summary>Gives the joystick to the first playing player without one; returns how many were assigned.</summary>
            public int AutoAssignJoystick(Joystick joystick)
            {
                if (IsJoystickAssigned(joystick)) return 0;
                var player = players.Players.FirstOrDefault(p => p.isPlaying && p.controllers.joystickCount == 0);
                if (player == null) return 0;
                player.controllers.AddController(joystick, false);
                return 1;
            }

            public CustomController CreateCustomController(int sourceId)
            {
                var controller = new CustomController { id = customs.Count, name = "CustomController" + sourceId, type = ControllerType.Custom };
                customs.Add(controller);
                return controller;
            }
        }

        /// <summary>
        /// The input configuration, as the InputManager's UserData sets it up: an action, category or
        /// layout it leaves out is made when asked for by id, and so is an empty default map.
        /// </summary>
        public class MappingHelper
        {
            readonly Dictionary<int, InputAction> actions = new Dictionary<int, InputAction>();
            readonly Dictionary<int, InputMapCategory> categories = new Dictionary<int, InputMapCategory>();
            readonly Dictionary<int, InputLayout> layouts = new Dictionary<int, InputLayout>();
            readonly Dictionary<int, List<InputBehavior>> behaviors = new Dictionary<int, List<InputBehavior>>();
            readonly Dictionary<(ControllerType, Guid, int, int), ControllerMap> defaults = new Dictionary<(ControllerType, Guid, int, int), ControllerMap>();

            public IList<InputAction> Actions => actions.Values.ToList();
            public IEnumerable<InputCategory> ActionCategories => MapCategories;
            public IList<InputMapCategory> MapCategories => categories.Values.ToList();

            public IList<InputLayout> MapLayouts(ControllerType controllerType) => layouts.Count == 0 ? new[] { GetJoystickLayout(0) } : layouts.Values.ToArray();

            public InputAction GetAction(int actionId)
            {
                if (actionId < 0) return null;
                if (!actions.TryGetValue(actionId, out var action))
                {
                    var name = "Action" + actionId;
                    actions[actionId] = action = new InputAction { id = actionId, name = name, descriptiveName = name, positiveDescriptiveName = name, negativeDescriptiveName = name };
                }
                return action;
            }

            public InputAction GetAction(string actionName) => actions.Values.FirstOrDefault(a => a.name == actionName);

            public InputMapCategory GetMapCategory(int categoryId)
            {
                if (!categories.TryGetValue(categoryId, out var category)) categories[categoryId] = category = new InputMapCategory { id = categoryId, name = "Category" + categoryId };
                return category;
            }

            public InputLayout GetJoystickLayout(int layoutId)
            {
                if (!layouts.TryGetValue(layoutId, out var layout)) layouts[layoutId] = layout = new InputLayout { id = layoutId, name = layoutId == 0 ? "Default" : "Layout" + layoutId };
                return layout;
            }

            /// <summary>The player's input behaviors; each player has one, shared by all its actions.</summary>
            public IList<InputBehavior> GetInputBehaviors(int playerId)
            {
                if (!behaviors.TryGetValue(playerId, out var list)) behaviors[playerId] = list = new List<InputBehavior> { new InputBehavior() };
                return list;
            }

            /// <summary>A fresh copy of the default map for that controller model, category and layout.</summary>
            public ControllerMap GetControllerMapInstance(ControllerIdentifier controllerIdentifier, int categoryId, int layoutId) =>
                DefaultMap(controllerIdentifier.controllerType, controllerIdentifier.controllerType == ControllerType.Joystick ? controllerIdentifier.hardwareTypeGuid : Guid.Empty, categoryId, layoutId).Clone();

            internal ControllerMap DefaultMap(ControllerType type, Guid guid, int categoryId, int layoutId)
            {
                var key = (type, guid, categoryId, layoutId);
                if (!defaults.TryGetValue(key, out var map))
                {
                    defaults[key] = map = ControllerMap.Create(type, categoryId, layoutId);
                    map.hardwareGuid = guid;
                    GetMapCategory(categoryId);
                    GetJoystickLayout(layoutId);
                }
                return map;
            }

            /// <summary>The categories and layouts that have a default keyboard map.</summary>
            internal IList<(int categoryId, int layoutId)> KeyboardMaps =>
                defaults.Keys.Where(k => k.Item1 == ControllerType.Keyboard).Select(k => (k.Item3, k.Item4)).ToList();

            public JoystickMap GetJoystickMapInstance(Guid hardwareGuid, int categoryId, int layoutId) =>
                (JoystickMap)GetControllerMapInstance(new ControllerIdentifier { controllerType = ControllerType.Joystick, hardwareTypeGuid = hardwareGuid }, categoryId, layoutId);
        }
    }

    /// <summary>Base of Rewired's scene component.</summary>
    public abstract class InputManager_Base : MonoBehaviour { }

    /// <summary>Rewired's scene component: runs the input each frame and sets up its configuration. Made on the first feed if the scene has none.</summary>
    public class InputManager : InputManager_Base
    {
        static InputManager instance;
        [SerializeField] UserData userData;

        internal static void Ensure()
        {
            if (instance != null) return;
            var go = new GameObject("Rewired Input Manager");
            go.AddComponent<InputManager>();
            DontDestroyOnLoad(go);
        }

        void Awake()
        {
            if (instance == null) instance = this;
            userData?.Apply();
        }

        void Update()
        {
            if (instance == this) ReInput.Update();
        }
    }
}
