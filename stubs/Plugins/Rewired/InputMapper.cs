// Stand-in for Rewired's remapping helper (Rewired.InputMapper): it listens for a new element to bind to an action.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    /// <summary>
    /// Waits, once started, for the player to press the element to bind. The stand-in's devices
    /// report actions only, never raw elements, so a started mapper keeps waiting until stopped.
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

        public Options options { get; set; } = new Options();
        Context context;

        public event Action<ConflictFoundEventData> ConflictFoundEvent;
        public event Action<InputMappedEventData> InputMappedEvent;

        public void Start(Context mappingContext) => context = mappingContext;

        public void Stop() => context = null;
    }
}
