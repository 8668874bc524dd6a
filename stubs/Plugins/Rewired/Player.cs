// Stand-in for Rewired's player (Rewired.Player with its controllers and maps, InputActionEventData).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rewired
{
    /// <summary>What an input event delegate is told: which player, which action, which event.</summary>
    public struct InputActionEventData
    {
        readonly Player player;
        public int playerId => player != null ? player.id : -1;
        public int actionId { get; }
        public InputActionEventType eventType { get; }

        internal InputActionEventData(Player player, int actionId, InputActionEventType eventType)
        {
            this.player = player;
            this.actionId = actionId;
            this.eventType = eventType;
        }

        public bool GetButtonTimedPress(float time) => player.GetButtonTimedPress(actionId, time);
        public bool GetNegativeButtonTimedPress(float time) => player.GetNegativeButtonTimedPress(actionId, time);

        /// <summary>True when the action's current value comes from a controller of that type.</summary>
        public bool IsCurrentInputSource(ControllerType controllerType) => player.SourceOf(actionId) == controllerType;
    }

    /// <summary>
    /// One player's actions. Each frame the values fed through ReInput.SetButton / SetAxis become
    /// current, and so do the keys held on the keyboard (ReInput.PressKey / ReleaseKey) through the
    /// player's enabled keyboard maps, while the player has the keyboard; an action driven by both
    /// takes the value farther from 0. A button is down while its value is above 0, its negative
    /// side while below 0, and the input event delegates are called for the events that frame brings.
    /// </summary>
    public class Player
    {
        class ActionState
        {
            public float fed, settled, value, previous;
            public int fedFrame;
            public ControllerType fedSource, settledSource, source;
            public float activeSince, heldBeforeChange;
        }

        struct Registration
        {
            public Action<InputActionEventData> callback;
            public UpdateLoopType updateLoop;
            public InputActionEventType eventType;
            public int actionId;
            public object[] arguments;
        }

        readonly Dictionary<int, ActionState> states = new Dictionary<int, ActionState>();
        readonly List<Registration> registrations = new List<Registration>();
        int syncedFrame = -1;
        float syncedTime, lastSyncedTime;

        public int id { get; }
        public string name { get; }
        /// <summary>
        /// Nothing in this stub reads isPlaying, so a player set to not playing still gets values
        /// and input events. In Rewired, a player that is not playing receives no input.
        /// </summary>
        public bool isPlaying { get; set; } = true;
        public ControllerHelper controllers { get; }

        internal Player(int id, string name)
        {
            this.id = id;
            this.name = name;
            controllers = new ControllerHelper(this);
        }

        internal void Feed(int actionId, float value, ControllerType source)
        {
            var state = State(actionId);
            state.fed = value;
            state.fedSource = source;
            state.fedFrame = Time.frameCount;
        }

        ActionState State(int actionId)
        {
            if (!states.TryGetValue(actionId, out var state)) states[actionId] = state = new ActionState();
            return state;
        }

        /// <summary>Once per frame, takes the values fed before this frame.</summary>
        internal void Sync()
        {
            if (syncedFrame == Time.frameCount) return;
            syncedFrame = Time.frameCount;
            lastSyncedTime = syncedTime;
            syncedTime = Time.unscaledTime;
            var keys = controllers.KeyValues(syncedFrame);
            foreach (var actionId in keys.Keys) State(actionId);
            foreach (var pair in states)
            {
                var state = pair.Value;
                state.previous = state.value;
                if (state.fedFrame < syncedFrame)
                {
                    state.settled = state.fed;
                    state.settledSource = state.fedSource;
                }
                keys.TryGetValue(pair.Key, out var key);
                bool byKeys = Math.Abs(key) > Math.Abs(state.settled);
                state.value = byKeys ? key : state.settled;
                state.source = byKeys ? ControllerType.Keyboard : state.settledSource;
                if (Math.Sign(state.value) != Math.Sign(state.previous))
                {
                    state.heldBeforeChange = syncedTime - state.activeSince;
                    state.activeSince = syncedTime;
                }
                if (state.value != 0f) controllers.MarkActive(state.source);
            }
        }

        float Value(int actionId)
        {
            Sync();
            return states.TryGetValue(actionId, out var s) ? s.value : 0f;
        }

        float HeldTime(int actionId) => states.TryGetValue(actionId, out var s) && s.value != 0f ? syncedTime - s.activeSince : 0f;

        internal ControllerType? SourceOf(int actionId) => states.TryGetValue(actionId, out var s) ? s.source : (ControllerType?)null;

        /// <summary>
        /// Gives the same value as GetAxisRaw. Rewired's GetAxis also applies calibration and
        /// sensitivity, which this stub does not.
        /// </summary>
        public float GetAxis(int actionId) => Value(actionId);
        public float GetAxisRaw(int actionId) => Value(actionId);

        /// <summary>How long the axis has been off zero on its current side (0 while at zero).</summary>
        public float GetAxisTimeActive(int actionId)
        {
            Sync();
            return HeldTime(actionId);
        }

        public bool GetButtonDown(int actionId)
        {
            Sync();
            return states.TryGetValue(actionId, out var s) && s.value > 0f && s.previous <= 0f;
        }

        internal bool AnyButton(bool down)
        {
            Sync();
            return states.Values.Any(s => down ? s.value > 0f && s.previous <= 0f : s.value <= 0f && s.previous > 0f);
        }

        public bool GetButtonTimedPress(int actionId, float time) => Value(actionId) > 0f && HeldTime(actionId) >= time;
        public bool GetNegativeButtonTimedPress(int actionId, float time) => Value(actionId) < 0f && HeldTime(actionId) >= time;

        public void SetVibration(int motorIndex, float motorLevel)
        {
            foreach (var joystick in controllers.Joysticks) joystick.SetVibration(motorIndex, motorLevel);
        }

        public void StopVibration()
        {
            foreach (var joystick in controllers.Joysticks) joystick.StopVibration();
        }

        /// <summary>Calls the callback for the event; only for the given action, or for every action when none is given.</summary>
        public void AddInputEventDelegate(Action<InputActionEventData> callback, UpdateLoopType updateLoop, InputActionEventType eventType, int actionId = -1, object[] arguments = null)
        {
            InputManager.Ensure();
            registrations.Add(new Registration { callback = callback, updateLoop = updateLoop, eventType = eventType, actionId = actionId, arguments = arguments });
        }

        /// <summary>Removes the delegate added with the same arguments (an action given when adding must be given here).</summary>
        public void RemoveInputEventDelegate(Action<InputActionEventData> callback, UpdateLoopType updateLoop, InputActionEventType eventType, int actionId = -1)
        {
            registrations.RemoveAll(r => r.callback == callback && r.updateLoop == updateLoop && r.eventType == eventType && r.actionId == actionId);
        }

        internal void FireEvents(UpdateLoopType updateLoop)
        {
            Sync();
            foreach (var r in registrations.ToArray())
            {
                if (r.updateLoop != updateLoop) continue;
                var actionIds = r.actionId >= 0 ? new[] { r.actionId } : states.Keys.ToArray();
                foreach (var actionId in actionIds)
                {
                    if (Happened(r, actionId)) r.callback(new InputActionEventData(this, actionId, r.eventType));
                }
            }
        }

        bool Happened(Registration r, int actionId)
        {
            states.TryGetValue(actionId, out var s);
            float value = s?.value ?? 0f, previous = s?.previous ?? 0f;
            float held = s != null ? syncedTime - s.activeSince : 0f;
            float heldBefore = held - (syncedTime - lastSyncedTime);
            var behavior = ReInput.mapping.GetInputBehaviors(id)[0];
            bool down = value > 0f, wasDown = previous > 0f;
            switch (r.eventType)
            {
                case InputActionEventType.ButtonPressed: return down;
                case InputActionEventType.ButtonUnpressed: return !down;
                case InputActionEventType.ButtonJustPressed: return down && !wasDown;
                case InputActionEventType.ButtonJustReleased: return !down && wasDown;
                case InputActionEventType.ButtonRepeating: return down && Repeats(behavior, wasDown, held, heldBefore);
                case InputActionEventType.ButtonJustPressedForTime: return down && Crossed(heldBefore, held, Convert.ToSingle(r.arguments[0]));
                case InputActionEventType.ButtonJustLongPressed: return down && Crossed(heldBefore, held, behavior.buttonLongPressTime);
                case InputActionEventType.ButtonShortPressJustReleased:
                    return !down && wasDown && (behavior.buttonShortPressExpiresIn <= 0f || s.heldBeforeChange < behavior.buttonShortPressExpiresIn);
                case InputActionEventType.NegativeButtonJustPressed: return value < 0f && previous >= 0f;
                case InputActionEventType.NegativeButtonRepeating: return value < 0f && Repeats(behavior, previous < 0f, held, heldBefore);
                default: return false;
            }
        }

        static bool Crossed(float before, float now, float threshold) => before < threshold && now >= threshold;

        /// <summary>Once when pressed, then each 1/buttonRepeatRate s from buttonRepeatDelay on.</summary>
        static bool Repeats(InputBehavior behavior, bool wasDown, float held, float heldBefore)
        {
            if (!wasDown) return true;
            float delay = behavior.buttonRepeatDelay, rate = Math.Max(behavior.buttonRepeatRate, 0.0001f);
            double Step(float h) => h < delay ? -1 : Math.Floor((h - delay) * rate);
            return Step(held) > Step(heldBefore);
        }

        /// <summary>
        /// The argument is ignored and every map the player holds is saved. In Rewired, true leaves
        /// out the maps that are not user-assignable.
        /// </summary>
        public PlayerSaveData GetSaveData(bool userAssignableMapsOnly) =>
            new PlayerSaveData { AllControllerMapSaveData = controllers.maps.GetAllMaps().Select(m => new ControllerMapSaveData { map = m }).ToArray() };

        /// <summary>The controllers assigned to the player.</summary>
        public class ControllerHelper
        {
            readonly Player player;
            readonly List<Controller> assigned = new List<Controller>();
            Controller lastActive;

            public MapHelper maps { get; }
            public bool hasKeyboard { get; set; }
            public bool hasMouse { get; set; }

            internal ControllerHelper(Player player)
            {
                this.player = player;
                maps = new MapHelper(player);
            }

            public IEnumerable<Controller> Controllers
            {
                get
                {
                    if (hasKeyboard) yield return ReInput.controllers.Keyboard;
                    if (hasMouse) yield return ReInput.controllers.Mouse;
                    foreach (var c in assigned) yield return c;
                }
            }

            public IList<Joystick> Joysticks => assigned.OfType<Joystick>().ToList();
            public int joystickCount => Joysticks.Count;
            public Keyboard Keyboard => ReInput.controllers.Keyboard;
            public Mouse Mouse => ReInput.controllers.Mouse;

            public void AddController(Controller controller, bool removeFromOtherPlayers)
            {
                if (removeFromOtherPlayers)
                {
                    foreach (var other in ReInput.players.AllPlayers) if (other != player) other.controllers.Remove(controller);
                }
                if (controller.type == ControllerType.Keyboard) hasKeyboard = true;
                else if (controller.type == ControllerType.Mouse) hasMouse = true;
                else if (!assigned.Contains(controller)) assigned.Add(controller);
            }

            internal void Remove(Controller controller)
            {
                if (controller.type == ControllerType.Keyboard) hasKeyboard = false;
                else if (controller.type == ControllerType.Mouse) hasMouse = false;
                else assigned.Remove(controller);
                if (lastActive == controller) lastActive = null;
            }

            public bool ContainsController(Controller controller) => Controllers.Contains(controller);

            public bool ContainsController(ControllerType type, int controllerId) => GetController(type, controllerId) != null;

            public Controller GetController(ControllerType type, int controllerId) => Controllers.FirstOrDefault(c => c.type == type && c.id == controllerId);

            /// <summary>The controller that last gave the player input, or the first one the player has.</summary>
            public Controller GetLastActiveController() => lastActive != null && ContainsController(lastActive) ? lastActive : Controllers.FirstOrDefault();

            /// <summary>The actions that the keys down in that frame drive through the player's enabled keyboard maps: 1 for a
            /// key on the positive pole, -1 on the negative, 0 when both are held.</summary>
            internal Dictionary<int, float> KeyValues(int frame)
            {
                var down = hasKeyboard ? ReInput.controllers.Keyboard.KeysDown(frame).Select(ControllerMap.KeyElementId).ToList() : new List<int>();
                if (down.Count == 0) return new Dictionary<int, float>();
                return maps.KeyboardMaps().Where(m => m.enabled).SelectMany(m => m.AllMaps).Where(m => m.enabled && down.Contains(m.elementIdentifierId))
                    .GroupBy(m => m.actionId).ToDictionary(g => g.Key, g => (g.Any(m => m.axisContribution == Pole.Positive) ? 1f : 0f) - (g.Any(m => m.axisContribution == Pole.Negative) ? 1f : 0f));
            }

            internal void MarkActive(ControllerType source)
            {
                var controller = Controllers.FirstOrDefault(c => c.type == source);
                if (controller != null) lastActive = controller;
            }

            /// <summary>No last-active-controller delegates can be added here, so there are none to clear.</summary>
            public void ClearLastActiveControllerChangedDelegates() { }
        }

        /// <summary>
        /// The player's controller maps. A map the player has not got yet starts as a copy of the
        /// default map instance for its controller, category and layout (ReInput.mapping); the
        /// keyboard's default maps are the player's from the start, as Rewired loads them.
        /// </summary>
        public class MapHelper
        {
            readonly Player player;
            readonly List<ControllerMap> list = new List<ControllerMap>();

            public LayoutManager layoutManager { get; } = new LayoutManager();

            internal MapHelper(Player player) { this.player = player; }

            public IEnumerable<ControllerMap> GetAllMaps() => list.ToArray();

            /// <summary>The player's keyboard maps, the default ones it has not got yet included.</summary>
            internal IEnumerable<ControllerMap> KeyboardMaps()
            {
                var keyboard = ReInput.controllers.Keyboard;
                foreach (var (categoryId, layoutId) in ReInput.mapping.KeyboardMaps) Get(keyboard, categoryId, layoutId);
                return list.Where(m => m.controller == keyboard).ToArray();
            }

            public IEnumerable<ControllerMap> GetMaps(ControllerType controllerType, int controllerId) =>
                list.Where(m => m.controllerType == controllerType && m.controller != null && m.controller.id == controllerId).ToArray();

            public ControllerMap GetMap(ControllerType controllerType, int controllerId, int categoryId, int layoutId)
            {
                var controller = player.controllers.GetController(controllerType, controllerId) ?? ReInput.controllers.GetController(controllerType, controllerId);
                return controller == null ? null : Get(controller, categoryId, layoutId);
            }

            public ControllerMap GetFirstMapInCategory(Controller controller, int categoryId) =>
                controller == null ? null : list.FirstOrDefault(m => m.controller == controller && m.categoryId == categoryId) ?? Get(controller, categoryId, 0);

            ControllerMap Get(Controller controller, int categoryId, int layoutId)
            {
                var map = list.FirstOrDefault(m => m.controller == controller && m.categoryId == categoryId && m.layoutId == layoutId);
                if (map == null)
                {
                    map = ReInput.mapping.GetControllerMapInstance(controller.identifier, categoryId, layoutId);
                    AddMap(controller, map);
                }
                return map;
            }

            public void AddMap(Controller controller, ControllerMap map)
            {
                list.RemoveAll(m => m.controller == controller && m.categoryId == map.categoryId && m.layoutId == map.layoutId);
                map.controller = controller;
                map.hardwareGuid = controller.hardwareTypeGuid;
                list.Add(map);
            }

            /// <summary>Drops the player's own maps of that controller type; the defaults come back on next use.</summary>
            public void LoadDefaultMaps(ControllerType controllerType) => list.RemoveAll(m => m.controllerType == controllerType);

            public void SetMapsEnabled(bool state, int categoryId)
            {
                foreach (var map in list) if (map.categoryId == categoryId) map.enabled = state;
            }

            public void SetAllMapsEnabled(bool state)
            {
                foreach (var map in list) map.enabled = state;
            }

            /// <summary>
            /// As in GetSaveData, userAssignableMapsOnly is ignored, so maps that are not
            /// user-assignable are included, unlike in Rewired.
            /// </summary>
            public ControllerMapSaveData[] GetMapSaveData(ControllerType controllerType, int controllerId, bool userAssignableMapsOnly) =>
                GetMaps(controllerType, controllerId).Select(m => new ControllerMapSaveData { map = m }).ToArray();

            IEnumerable<ActionElementMap> ElementMaps(bool skipDisabledMaps) =>
                list.Where(m => !skipDisabledMaps || m.enabled).SelectMany(m => m.AllMaps);

            public int GetElementMapsWithAction(string actionName, bool skipDisabledMaps, List<ActionElementMap> results)
            {
                var action = ReInput.mapping.GetAction(actionName);
                results.Clear();
                if (action != null) results.AddRange(ElementMaps(skipDisabledMaps).Where(m => m.actionId == action.id));
                return results.Count;
            }

            public int GetButtonMapsWithAction(int actionId, bool skipDisabledMaps, List<ActionElementMap> results)
            {
                results.Clear();
                results.AddRange(ElementMaps(skipDisabledMaps).Where(m => m.actionId == actionId && m.elementType == ControllerElementType.Button));
                return results.Count;
            }

            public ActionElementMap GetFirstElementMapWithAction(Controller controller, int actionId, bool skipDisabledMaps) =>
                list.Where(m => m.controller == controller && (!skipDisabledMaps || m.enabled)).SelectMany(m => m.AllMaps).FirstOrDefault(m => m.actionId == actionId);

            public ActionElementMap GetFirstAxisMapWithAction(int actionId, bool skipDisabledMaps) =>
                ElementMaps(skipDisabledMaps).FirstOrDefault(m => m.actionId == actionId && m.elementType == ControllerElementType.Axis);
        }

        /// <summary>Applies layout rules to the maps; the stand-in's configuration has none.</summary>
        public class LayoutManager
        {
            public void Apply() { }
        }
    }
}
