// Stand-in for Rewired's remapping helper (Rewired.InputMapper): it listens for a new element to bind to an action.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rewired
{
    /// <summary>
    /// Waits, once started, for the player to press the element to bind (the host presses keyboard
    /// keys with ReInput.PressKey). A press that no other binding uses is bound at once; one that
    /// clashes raises ConflictFoundEvent, and the answer given is carried out on the next frame
    /// unless the mapper was stopped before.
    /// </summary>
    public class InputMapper
    {
        public enum ConflictResponse
        {
            Cancel,
            Replace,
            Add,
            Ignore,
        }

        public class Options
        {
            public bool allowAxes = true;
            public bool allowButtonsOnFullAxisAssignment = true;
            public bool allowKeyboardModifierKeyAsPrimary;
            public bool allowKeyboardKeysWithModifiers = true;
            public float holdDurationToMapKeyboardModifierKeyAsPrimary;
            public bool ignoreMouseXAxis;
            public bool ignoreMouseYAxis;
            public bool checkForConflicts = true;
            public bool checkForConflictsWithSystemPlayer;
            public bool checkForConflictsWithSelf = true;
            public ConflictResponse defaultActionWhenConflictFound = ConflictResponse.Replace;
        }

        /// <summary>What to bind: the action, the part of it, and the map the binding goes into.</summary>
        public class Context
        {
            public int actionId;
            public AxisRange actionRange;
            public ControllerMap controllerMap;
        }

        /// <summary>The binding the mapper found, before it is made.</summary>
        public class PendingAssignment
        {
            public ControllerType controllerType;
            public ControllerElementType elementType;
            public ControllerElementIdentifier elementIdentifier;
            public AxisRange axisRange;
            public KeyCode keyCode;
            public ModifierKeyFlags modifierKeyFlags;
            public InputAction action;
            public Pole axisContribution;
            public bool invert;
            public ControllerMap controllerMap;
        }

        public class ElementAssignmentConflictInfo
        {
            public int controllerMapId;
            public ActionElementMap elementMap;
            public InputAction action;
        }

        public class ConflictFoundEventData
        {
            public PendingAssignment assignment;
            public IList<ElementAssignmentConflictInfo> conflicts = new List<ElementAssignmentConflictInfo>();
            public Action<ConflictResponse> responseCallback;
        }

        public class InputMappedEventData
        {
            public ActionElementMap actionElementMap;
        }

        static readonly List<InputMapper> listening = new List<InputMapper>();

        public Options options { get; set; } = new Options();
        Context context;

        public event Action<ConflictFoundEventData> ConflictFoundEvent;
        public event Action<InputMappedEventData> InputMappedEvent;

        public void Start(Context mappingContext)
        {
            context = mappingContext;
            if (!listening.Contains(this)) listening.Add(this);
        }

        public void Stop()
        {
            context = null;
            listening.Remove(this);
        }

        // A new launch of the player (Engine.Reset): no mapper is left listening.
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void HookReset() => UnityEngine.StandIn.Engine.Resetting += listening.Clear;

        /// <summary>Hands the key to the mappers listening for a keyboard binding; false when none listens.</summary>
        internal static bool Press(KeyCode key)
        {
            bool taken = false;
            foreach (var mapper in listening.ToArray())
                if (mapper.context != null && mapper.context.controllerMap.controllerType == ControllerType.Keyboard) { mapper.Map(key); taken = true; }
            return taken;
        }

        void Map(KeyCode key)
        {
            var map = context.controllerMap;
            var assignment = new PendingAssignment
            {
                controllerType = map.controllerType, elementType = ControllerElementType.Button,
                elementIdentifier = new ControllerElementIdentifier { id = ControllerMap.KeyElementId(key), name = key.ToString() },
                axisRange = AxisRange.Positive, keyCode = key, action = ReInput.mapping.GetAction(context.actionId),
                axisContribution = context.actionRange == AxisRange.Negative ? Pole.Negative : Pole.Positive, controllerMap = map,
            };
            var conflicts = options.checkForConflicts ? Conflicts(assignment) : new List<ElementAssignmentConflictInfo>();
            if (conflicts.Count == 0) { Assign(assignment, conflicts, false); return; }
            if (ConflictFoundEvent == null) { Answer(options.defaultActionWhenConflictFound, assignment, conflicts); return; }
            var session = context;
            ConflictFoundEvent(new ConflictFoundEventData
            {
                assignment = assignment, conflicts = conflicts,
                responseCallback = response =>
                {
                    void Later()
                    {
                        ReInput.InputSourceUpdateEvent -= Later;
                        if (context == session) Answer(response, assignment, conflicts);
                    }
                    ReInput.InputSourceUpdateEvent += Later;
                },
            });
        }

        /// <summary>The bindings of the same element in the maps of that controller type, of every player (the system player as the options say).</summary>
        List<ElementAssignmentConflictInfo> Conflicts(PendingAssignment a)
        {
            var probe = new ActionElementMap(Element(a));
            return ReInput.players.GetPlayers(options.checkForConflictsWithSystemPlayer)
                .SelectMany(p => p.controllers.maps.GetAllMaps()).Where(m => m.controllerType == a.controllerType)
                .SelectMany(m => m.AllMaps).Where(m => m.SameElement(probe) && (options.checkForConflictsWithSelf || m.actionId != a.action.id))
                .Select(m => new ElementAssignmentConflictInfo { controllerMapId = m.controllerMap.id, elementMap = m, action = ReInput.mapping.GetAction(m.actionId) })
                .ToList();
        }

        void Answer(ConflictResponse response, PendingAssignment assignment, IList<ElementAssignmentConflictInfo> conflicts)
        {
            if (response == ConflictResponse.Cancel) Stop();
            else if (response != ConflictResponse.Ignore) Assign(assignment, conflicts, response == ConflictResponse.Replace);
        }

        void Assign(PendingAssignment a, IList<ElementAssignmentConflictInfo> conflicts, bool replace)
        {
            if (replace) foreach (var c in conflicts) c.elementMap.controllerMap.DeleteElementMap(c.elementMap.id);
            a.controllerMap.CreateElementMap(Element(a), out var elementMap);
            Stop();
            InputMappedEvent?.Invoke(new InputMappedEventData { actionElementMap = elementMap });
        }

        static ElementAssignment Element(PendingAssignment a) => new ElementAssignment(a.controllerType, a.elementType, a.elementIdentifier.id,
            a.axisRange, a.keyCode, a.modifierKeyFlags, a.action.id, a.axisContribution, a.invert);
    }
}
