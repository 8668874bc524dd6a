// Stand-in for Rewired's mapping data (Rewired.InputAction, InputBehavior, ControllerMap, ActionElementMap, ElementAssignment ...).
// A keyboard key's element identifier is its key code, except Return, which is 58 as the game reads it (KeybindMapper's
// ElementIdentifierIds.Return); no other key here has code 58.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

namespace Rewired
{
    public class InputAction
    {
        public int id { get; internal set; }
        public string name { get; internal set; }
        public string descriptiveName { get; set; }
        public string positiveDescriptiveName { get; set; }
        public string negativeDescriptiveName { get; set; }
        public int categoryId { get; set; }
        public InputActionType type { get; set; } = InputActionType.Button;
        public bool userAssignable { get; set; } = true;
    }

    public class InputCategory
    {
        public int id { get; internal set; }
        public string name { get; internal set; }
    }

    public class InputMapCategory : InputCategory { }

    public class InputLayout
    {
        public int id { get; internal set; }
        public string name { get; internal set; }
    }

    /// <summary>The button timings a player's input events use (seconds; repeat rate per second).</summary>
    public class InputBehavior
    {
        public int id { get; internal set; }
        public string name { get; internal set; } = "Default";
        public float buttonRepeatRate = 10f;
        public float buttonRepeatDelay = 0.5f;
        public float buttonLongPressTime = 1f;
        public float buttonLongPressExpiresIn;
        public float buttonShortPressExpiresIn;
    }

    /// <summary>What a new element map binds: which element of which controller, to which action and pole.</summary>
    public struct ElementAssignment
    {
        public ControllerType controllerType;
        public ControllerElementType elementType;
        public int elementIdentifierId;
        public AxisRange axisRange;
        public KeyCode keyboardKey;
        public ModifierKeyFlags modifierKeyFlags;
        public int actionId;
        public Pole axisContribution;
        public bool invert;

        public ElementAssignment(ControllerType controllerType, ControllerElementType elementType, int elementIdentifierId, AxisRange axisRange,
            KeyCode keyboardKey, ModifierKeyFlags modifierKeyFlags, int actionId, Pole axisContribution, bool invert)
        {
            this.controllerType = controllerType;
            this.elementType = elementType;
            this.elementIdentifierId = elementIdentifierId;
            this.axisRange = axisRange;
            this.keyboardKey = keyboardKey;
            this.modifierKeyFlags = modifierKeyFlags;
            this.actionId = actionId;
            this.axisContribution = axisContribution;
            this.invert = invert;
        }
    }

    /// <summary>One binding of a controller element to an action, inside a controller map.</summary>
    public class ActionElementMap
    {
        static int nextId;

        public int id { get; } = ++nextId;
        public int actionId { get; internal set; }
        public ControllerElementType elementType { get; internal set; }
        public int elementIdentifierId { get; internal set; }
        public AxisRange axisRange { get; internal set; }
        public KeyCode keyCode { get; internal set; }
        public ModifierKeyFlags modifierKeyFlags { get; internal set; }
        public Pole axisContribution { get; internal set; }
        public bool invert { get; internal set; }
        public bool enabled { get; set; } = true;
        public ControllerMap controllerMap { get; internal set; }

        public string elementIdentifierName => keyCode != KeyCode.None ? keyCode.ToString() : elementType + " " + elementIdentifierId;

        /// <summary>The action's name for the pole this element drives.</summary>
        public string actionDescriptiveName
        {
            get
            {
                var action = ReInput.mapping.GetAction(actionId);
                if (action == null) return "";
                if (action.type == InputActionType.Axis)
                    return (axisContribution == Pole.Negative ? action.negativeDescriptiveName : action.positiveDescriptiveName) ?? action.descriptiveName;
                return action.descriptiveName;
            }
        }

        internal ActionElementMap(ElementAssignment a)
        {
            actionId = a.actionId;
            elementType = a.elementType;
            elementIdentifierId = a.elementIdentifierId;
            axisRange = a.axisRange;
            keyCode = a.keyboardKey;
            modifierKeyFlags = a.modifierKeyFlags;
            axisContribution = a.axisContribution;
            invert = a.invert;
        }

        internal ElementAssignment ToAssignment(ControllerType controllerType) =>
            new ElementAssignment(controllerType, elementType, elementIdentifierId, axisRange, keyCode, modifierKeyFlags, actionId, axisContribution, invert);

        /// <summary>True when both bind the same element (and key) with the same modifiers and overlapping axis ranges.</summary>
        internal bool SameElement(ActionElementMap other) =>
            elementType == other.elementType && elementIdentifierId == other.elementIdentifierId && keyCode == other.keyCode &&
            modifierKeyFlags == other.modifierKeyFlags &&
            (axisRange == AxisRange.Full || other.axisRange == AxisRange.Full || axisRange == other.axisRange);
    }

    /// <summary>The bindings of one controller for one map category and layout.</summary>
    public class ControllerMap
    {
        static int nextId;

        readonly List<ActionElementMap> maps = new List<ActionElementMap>();

        public int id { get; } = ++nextId;
        public int categoryId { get; internal set; }
        public int layoutId { get; internal set; }
        public ControllerType controllerType { get; internal set; }
        public Guid hardwareGuid { get; internal set; }
        public Controller controller { get; internal set; }
        public bool enabled { get; set; } = true;

        public IEnumerable<ActionElementMap> AllMaps => maps;
        public IEnumerable<ActionElementMap> ButtonMaps => maps.Where(m => m.elementType == ControllerElementType.Button);
        public int buttonMapCount => ButtonMaps.Count();

        public ActionElementMap GetButtonMap(int index) => ButtonMaps.ElementAt(index);

        public ActionElementMap[] GetElementMaps() => maps.ToArray();

        public IEnumerable<ActionElementMap> ButtonMapsWithAction(int actionId) => ButtonMaps.Where(m => m.actionId == actionId);

        public ActionElementMap GetFirstElementMapWithAction(int actionId, bool skipDisabledMaps) =>
            maps.FirstOrDefault(m => m.actionId == actionId && (!skipDisabledMaps || m.enabled));

        public bool ContainsElementIdentifier(int elementIdentifierId) => maps.Any(m => m.elementIdentifierId == elementIdentifierId);

        public int GetButtonMapsWithAction(int actionId, bool skipDisabledMaps, List<ActionElementMap> results)
        {
            results.Clear();
            results.AddRange(ButtonMapsWithAction(actionId).Where(m => !skipDisabledMaps || m.enabled));
            return results.Count;
        }

        public bool CreateElementMap(ElementAssignment assignment) => CreateElementMap(assignment, out _);

        /// <summary>Binds a keyboard key.</summary>
        public bool CreateElementMap(int actionId, Pole axisContribution, KeyCode keyCode, ModifierKeyFlags modifierKeyFlags) =>
            CreateElementMap(new ElementAssignment(controllerType, ControllerElementType.Button, KeyElementId(keyCode), AxisRange.Positive, keyCode, modifierKeyFlags, actionId, axisContribution, false));

        /// <summary>The keyboard element identifier of a key (see the top of this file).</summary>
        internal static int KeyElementId(KeyCode key) => key == KeyCode.Return ? 58 : (int)key;

        public bool CreateElementMap(int actionId, Pole axisContribution, int elementIdentifierId, ControllerElementType elementType, AxisRange axisRange, bool invert) =>
            CreateElementMap(new ElementAssignment(controllerType, elementType, elementIdentifierId, axisRange, KeyCode.None, ModifierKeyFlags.None, actionId, axisContribution, invert));

        /// <summary>
        /// Always succeeds here: neither the action nor the element is checked, and true is always
        /// returned. Rewired's own CreateElementMap returns false when it cannot create the map.
        /// </summary>
        public bool CreateElementMap(ElementAssignment assignment, out ActionElementMap elementMap)
        {
            elementMap = new ActionElementMap(assignment) { controllerMap = this };
            maps.Add(elementMap);
            return true;
        }

        public bool DeleteElementMap(int elementMapId) => maps.RemoveAll(m => m.id == elementMapId) > 0;

        public bool DeleteElementMapsWithAction(int actionId) => maps.RemoveAll(m => m.actionId == actionId) > 0;

        /// <summary>True when another element map here already uses the element this one binds.</summary>
        public bool DoesElementAssignmentConflict(ActionElementMap elementMap) =>
            maps.Any(m => m != elementMap && m.SameElement(elementMap));

        public string ToXmlString()
        {
            var root = new XElement("ControllerMap",
                new XAttribute("controllerType", controllerType), new XAttribute("categoryId", categoryId),
                new XAttribute("layoutId", layoutId), new XAttribute("hardwareGuid", hardwareGuid));
            foreach (var m in maps)
            {
                root.Add(new XElement("ActionElementMap",
                    new XAttribute("actionId", m.actionId), new XAttribute("elementType", m.elementType),
                    new XAttribute("elementIdentifierId", m.elementIdentifierId), new XAttribute("axisRange", m.axisRange),
                    new XAttribute("keyCode", m.keyCode), new XAttribute("modifierKeyFlags", m.modifierKeyFlags),
                    new XAttribute("axisContribution", m.axisContribution), new XAttribute("invert", m.invert)));
            }
            return root.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>Reads a map written by <see cref="ToXmlString"/>; null when the text is not such a map.</summary>
        public static ControllerMap CreateFromXml(ControllerType controllerType, string xml)
        {
            XElement root;
            try { root = XElement.Parse(xml); }
            catch (System.Xml.XmlException) { return null; }
            if (root.Name != "ControllerMap") return null;
            var map = Create(controllerType, (int)root.Attribute("categoryId"), (int)root.Attribute("layoutId"));
            map.hardwareGuid = Guid.Parse((string)root.Attribute("hardwareGuid"));
            foreach (var e in root.Elements("ActionElementMap"))
            {
                map.CreateElementMap(new ElementAssignment(controllerType,
                    Parse<ControllerElementType>(e, "elementType"), (int)e.Attribute("elementIdentifierId"), Parse<AxisRange>(e, "axisRange"),
                    Parse<KeyCode>(e, "keyCode"), Parse<ModifierKeyFlags>(e, "modifierKeyFlags"), (int)e.Attribute("actionId"),
                    Parse<Pole>(e, "axisContribution"), (bool)e.Attribute("invert")));
            }
            return map;
        }

        static T Parse<T>(XElement e, string name) where T : struct => (T)Enum.Parse(typeof(T), (string)e.Attribute(name));

        internal static ControllerMap Create(ControllerType type, int categoryId, int layoutId)
        {
            ControllerMap map;
            switch (type)
            {
                case ControllerType.Keyboard: map = new KeyboardMap(); break;
                case ControllerType.Mouse: map = new MouseMap(); break;
                case ControllerType.Joystick: map = new JoystickMap(); break;
                default: map = new CustomControllerMap(); break;
            }
            map.controllerType = type;
            map.categoryId = categoryId;
            map.layoutId = layoutId;
            return map;
        }

        /// <summary>A copy of this map's bindings, for another controller.</summary>
        internal ControllerMap Clone()
        {
            var copy = Create(controllerType, categoryId, layoutId);
            copy.hardwareGuid = hardwareGuid;
            foreach (var m in maps) copy.CreateElementMap(m.ToAssignment(controllerType));
            return copy;
        }
    }

    public class ControllerMapWithAxes : ControllerMap
    {
        public ActionElementMap GetFirstAxisMapWithAction(int actionId, bool skipDisabledMaps) =>
            AllMaps.FirstOrDefault(m => m.elementType == ControllerElementType.Axis && m.actionId == actionId && (!skipDisabledMaps || m.enabled));
    }

    public class KeyboardMap : ControllerMap { }
    public class MouseMap : ControllerMapWithAxes { }
    public class JoystickMap : ControllerMapWithAxes { }
    public class CustomControllerMap : ControllerMapWithAxes { }

    public class ControllerMapSaveData
    {
        public ControllerMap map { get; internal set; }
    }

    public class PlayerSaveData
    {
        public IEnumerable<ControllerMapSaveData> AllControllerMapSaveData { get; internal set; }
    }

    /// <summary>Marks an int field as a Rewired action id; the editor lists the constants of the given class.</summary>
    public sealed class ActionIdPropertyAttribute : PropertyAttribute
    {
        public Type Type { get; }
        public ActionIdPropertyAttribute(Type type) { Type = type; }
    }
}

namespace Rewired.Data
{
    /// <summary>
    /// The input configuration an InputManager is set up with: its map categories, its actions
    /// (names, type, whether players may rebind them) and the default keyboard maps (the keys bound
    /// in each map category). Actions left out are made on first use.
    /// </summary>
    [Serializable]
    public class UserData
    {
        [Serializable]
        public class Category
        {
            public int id;
            public string name;
        }

        [Serializable]
        public class Action
        {
            public int id, categoryId;
            public string name, descriptiveName, positiveDescriptiveName, negativeDescriptiveName;
            public InputActionType type = InputActionType.Button;
            public bool userAssignable = true;
        }

        /// <summary>A key of a default keyboard map and the action (and pole) it drives.</summary>
        [Serializable]
        public class Key
        {
            public int actionId;
            public KeyCode key;
            public Pole axisContribution;
        }

        [Serializable]
        public class KeyboardMap
        {
            public int categoryId, layoutId;
            public List<Key> keys = new List<Key>();
        }

        public List<Category> mapCategories = new List<Category>();
        public List<Action> actions = new List<Action>();
        public List<KeyboardMap> keyboardMaps = new List<KeyboardMap>();

        /// <summary>Makes the configured categories, actions and default keyboard maps known to ReInput.mapping.</summary>
        internal void Apply()
        {
            foreach (var c in mapCategories) ReInput.mapping.GetMapCategory(c.id).name = c.name;
            foreach (var a in actions)
            {
                var action = ReInput.mapping.GetAction(a.id);
                action.name = a.name;
                action.descriptiveName = Or(a.descriptiveName, a.name);
                action.positiveDescriptiveName = Or(a.positiveDescriptiveName, action.descriptiveName);
                action.negativeDescriptiveName = Or(a.negativeDescriptiveName, action.descriptiveName);
                action.categoryId = a.categoryId;
                action.type = a.type;
                action.userAssignable = a.userAssignable;
            }
            foreach (var m in keyboardMaps)
            {
                var map = ReInput.mapping.DefaultMap(ControllerType.Keyboard, Guid.Empty, m.categoryId, m.layoutId);
                foreach (var k in m.keys) map.CreateElementMap(k.actionId, k.axisContribution, k.key, ModifierKeyFlags.None);
            }
        }

        static string Or(string name, string fallback) => string.IsNullOrEmpty(name) ? fallback : name;
    }
}

namespace Rewired.Data.Mapping
{
    /// <summary>The definition of one joystick model, known by its hardware Guid.</summary>
    public class HardwareJoystickMap : ScriptableObject
    {
        [SerializeField] string guid = Guid.Empty.ToString();

        public Guid Guid => Guid.Parse(guid);
    }
}
