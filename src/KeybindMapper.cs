/*
 * Builds and runs a keyboard-and-mouse rebinding screen on top of Rewired. Initialize sets up two
 * InputMappers, one for the keyboard and one for the mouse, and wires both to the same mapped and
 * conflict handlers. It then loads saved user data, creates one bind button per configurable
 * action and sizes the grid. Pressing a button runs StartRemapping, which pushes a None input
 * state and starts both mappers. The handler that fires checks the key, and on success
 * ProcessRemapping rewrites related keyboard and mouse maps across categories and saves.
 * StopRemapping ends both mappers and, once per started remap, schedules RestoreInputs to pop the
 * None state; hasConflict, isRemapping and the scratch list buttonMapsResults are shared across
 * these steps.
 */
using DG.Tweening;
using Gardaro;
using Rewired;
using Sigtrap.Relays;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Localization.Components;
using UnityEngine.UI;

public class KeybindMapper : MonoBehaviour
{
    /// <summary>
    /// Set on both mappers as the default conflict action, and passed back through the conflict
    /// callback whenever no conflict was shown to the player.
    /// </summary>
    [SerializeField] private InputMapper.ConflictResponse conflictResponse = InputMapper.ConflictResponse.Replace;

    [Header(" [ Input Action References ] ")]
    [SerializeField] private GameObject uiInputActionPrefab = null;
    [SerializeField] private Transform uiInputActionParent = null;
    /// <summary>
    /// Content rect whose height UpdateContentArea recomputes from the number of created buttons.
    /// </summary>
    [SerializeField] RectTransform contentAreaRectTransform = null;
    /// <summary>
    /// Supplies cell size, spacing, padding and constraintCount; constraintCount serves as the
    /// column count for both sizing and navigation.
    /// </summary>
    [SerializeField] private GridLayoutGroup layoutGroup = null;

    [Header(" [ Settings ] ")]
    [Tooltip("Flag true to allow joysticks for key bindings as well.")]
    public bool allowJoystickBinding = false;

    [Header(" [ Feedback Settings ] ")]
    [SerializeField] private float invalidBindFeedbackDuration = 1.25f;

    [Header(" [ Restore Defaults Button Settings ] ")]
    [SerializeField] private UIButton restoreDefaultsBtn = null;
    [SerializeField] private LayoutGroup restoreDefaultsLayoutGrp = null;
    [SerializeField] private RectTransform restoreDefaultsAnchoringGrp = null;
    /// <summary>
    /// Anchor presets copied onto restoreDefaultsAnchoringGrp by SetRestoreDefaultPosition, one for
    /// the title screen and one for the inventory.
    /// </summary>
    [SerializeField] private OptionsAnchorInfo restoreDefaultTitle = default;
    [SerializeField] private OptionsAnchorInfo restoreDefaultInventory = default;
    [SerializeField] private TextMeshProUGUI restoreDefaultTMP = null;
    [SerializeField] private TextMeshProUGUI topLeftPrompt = null;
    [SerializeField] private TextMeshProUGUI topRightPrompt = null;

    [Header(" [ References ] ")]
    public KeybindConfig keybindConfig = null;

    /// <summary>
    /// Scratch output of RetrieveInputActionGroup, overwritten by each call in
    /// ModifyOtherActionsFromCurrentRemap and ProcessAndRemapOtherMaps.
    /// </summary>
    private InputActionGroupItem actionGroupResult;

    public SoundData onKeyBindStartSfx = null;
    public SoundData onKeyBindSuccessSfx = null;
    public SoundData onKeyBindConflictSfx = null;
    public SoundData onRestoreDefaultSfx = null;

    /// <summary>
    /// Both mappers listen at the same time during a remap, each on its own ActionGroups map;
    /// whichever handler runs first ends the session for both through StopRemapping.
    /// </summary>
    private InputMapper inputMapper_Keyboard;
    private InputMapper inputMapper_Mouse;
    /// <summary>
    /// Resolved on every access, so it follows whatever player id ControllerManager reports at that
    /// moment.
    /// </summary>
    private Player KBMPlayer => ReInput.players.GetPlayer(Gardaro.SingletonMonoBehaviour<ControllerManager>.Instance.GetKBMPlayerID());
    /// <summary>
    /// Element identifier ids tested with ContainsElementIdentifier before ProcessAndRemapOtherMaps
    /// adds its Return and left mouse button bindings.
    /// </summary>
    private enum ElementIdentifierIds { LMB = 3, Return = 58 };

    private AudioContext audioContext = null;
    private InputContext inputContext = null;

    /// <summary>
    /// Keyed by the localization text each button was created with; the event handlers look buttons
    /// up by trimmed descriptive names, so those names must match these keys or the lookup throws.
    /// </summary>
    private IDictionary<string, InputActionBindButton> uiInputActions;

    /// <summary>
    /// Computed in UpdateContentArea and reused by SetupNavigationForBindings, so sizing has to run
    /// before navigation is wired.
    /// </summary>
    private int totalNumberRows = 0;
    private int totalNumberColumns = 0;

    /// <summary>
    /// Created once in Initialize and reused by every RestoreInputs run.
    /// </summary>
    private WaitForSecondsRealtime restoreInputDuration = null;

    /// <summary>
    /// Set by any rejected bind, read by RestoreInputs to choose whether to wait before restoring
    /// input, and cleared there; it also makes the conflict callback answer Cancel.
    /// </summary>
    private bool hasConflict = false;
    /// <summary>
    /// True from the push in StartRemapping until StopRemapping consumes it, so each push gets
    /// exactly one scheduled pop.
    /// </summary>
    private bool isRemapping = false;

    /// <summary>
    /// Dispatched with true when a remap begins and with false once input has been restored.
    /// </summary>
    public Relay<bool> OnRemappingInProgress = new Relay<bool>();

    /// <summary>
    /// Refilled by each GetButtonMapsWithAction call; every loop over it finishes before the next
    /// fill, and deleting elements while looping is possible because the list is a separate copy.
    /// </summary>
    private List<ActionElementMap> buttonMapsResults = new List<ActionElementMap>();

    /// <summary>
    /// Must run before the other members: it creates the mappers and the uiInputActions dictionary
    /// they dereference. Buttons are created before UpdateContentArea because the height depends on
    /// their count.
    /// </summary>
    public void Initialize()
    {
        audioContext = Contexts.sharedInstance.audio;
        inputContext = Contexts.sharedInstance.input;

        inputMapper_Keyboard = new InputMapper();
        inputMapper_Mouse = new InputMapper();

        // Keyboard capture accepts a modifier key alone as the primary key with no hold time,
        // rejects key-plus-modifier combinations, and checks conflicts against the system player
        // and the same player.
        var options = inputMapper_Keyboard.options;
        options.allowButtonsOnFullAxisAssignment = false;
        options.allowKeyboardModifierKeyAsPrimary = true;
        options.allowKeyboardKeysWithModifiers = false;
        options.holdDurationToMapKeyboardModifierKeyAsPrimary = 0f;
        options.checkForConflicts = true;
        options.checkForConflictsWithSystemPlayer = true;
        options.checkForConflictsWithSelf = true;
        options.defaultActionWhenConflictFound = conflictResponse;

        var mouseOptions = inputMapper_Mouse.options;
        // Mouse movement and all axes are ignored, so the mouse mapper can only capture mouse
        // buttons.
        mouseOptions.ignoreMouseXAxis = true;
        mouseOptions.ignoreMouseYAxis = true;
        mouseOptions.allowAxes = false;
        mouseOptions.allowButtonsOnFullAxisAssignment = false;
        mouseOptions.checkForConflicts = true;
        mouseOptions.checkForConflictsWithSystemPlayer = true;
        mouseOptions.checkForConflictsWithSelf = true;
        mouseOptions.defaultActionWhenConflictFound = conflictResponse;

        // Setup events from input mapper.
        inputMapper_Keyboard.ConflictFoundEvent += InputMapper_ConflictFoundEvent;
        // Neither handler knows which mapper fired; they work from the controller map carried by
        // the event data.
        inputMapper_Keyboard.InputMappedEvent += InputMapper_InputMappedEvent;

        inputMapper_Mouse.ConflictFoundEvent += InputMapper_ConflictFoundEvent;
        inputMapper_Mouse.InputMappedEvent += InputMapper_InputMappedEvent;

        uiInputActions = new Dictionary<string, InputActionBindButton>();

        // Loads saved user data, then creates one button per entry in
        // keybindConfig.ModifiableInputActions.
        SetAndInstantiatePossibleActionBindings();

        // Update Content area correctly based on bindings.
        UpdateContentArea();

        // Set Restore defaults seconds.
        restoreInputDuration = new WaitForSecondsRealtime(invalidBindFeedbackDuration);

        // Listeners are added on each call, so calling Initialize twice registers them twice.
        restoreDefaultsBtn.OnSelectionConfirmed.AddListener(RestoreDefaultKeyBindings);
        // On controller assignment, UpdateControllerMappings reloads the KBM player's saved
        // keyboard and mouse data.
        Gardaro.SingletonMonoBehaviour<ControllerManager>.Instance.OnControllerAssigned.AddListener(UpdateControllerMappings);
    }

    /// <summary>
    /// Ends any open capture and resets every button to the Replace display.
    /// </summary>
    public void Shutdown()
    {
        // Stopping pops the input state only when remapping started.
        StopRemapping();
        RefreshAllInputActionsDisplay();
    }

    /// <summary>
    /// Coroutine: waiting one frame lets the layout settle before each button recomputes its hit
    /// box with xModifier.
    /// </summary>
    public IEnumerator RefreshHitBoxes(float xModifier = 1f)
    {
        // Wait for the rect transforms to autofit.
        yield return null;
        foreach (var uiInpAct in uiInputActions.Values)
        {
            uiInpAct.RefreshHitbox(xModifier);
        }
    }

    /// <summary>
    /// Runs after a mapper has already written the new element into its map. A prohibited key is
    /// deleted again by id. Otherwise ProcessRemapping rewrites the related maps, and it returns
    /// false only for the blocked Interact-on-mouse case. Either failure flags hasConflict, so the
    /// button shows Conflict and RestoreInputs waits before popping the input state.
    /// </summary>
    private void InputMapper_InputMappedEvent(InputMapper.InputMappedEventData data)
    {
        var aem = data.actionElementMap;
        Debug.Log(string.Format("InputMapper InputMappedEvent: {0}, {1} mapped",
            aem.elementIdentifierName, aem.elementIdentifierId));

        var sound = onKeyBindSuccessSfx;
        var inputState = InputActionBindButton.InputActionState.Replace;

        if (keybindConfig.IsProhibitedMapKeys(data.actionElementMap.elementIdentifierName, aem.keyCode))
        {
            Debug.Log(string.Format("Trying to map to prohibited key {0}, ignore and set as conflict.", aem.keyCode));
            // The mapper already created this element, so rejecting the key means removing it from
            // the map by id.
            aem.controllerMap.DeleteElementMap(aem.id);
            inputState = InputActionBindButton.InputActionState.Conflict;
            sound = onKeyBindConflictSfx;
            hasConflict = true;
        }
        else if (!ProcessRemapping(aem))
        {
            inputState = InputActionBindButton.InputActionState.Conflict;
            sound = onKeyBindConflictSfx;
            hasConflict = true;
        }

        // Stopped before the display refresh so the other device's mapper stops listening as well.
        StopRemapping();
        // The lookup trims keybindConfig.posAxisTrimEnd from the action's descriptive name, so that
        // name has to equal the text the button was registered under in CreateInputActionButton.
        uiInputActions[aem.actionDescriptiveName.TrimEnd(keybindConfig.posAxisTrimEnd)].RefreshDisplay(inputState);
        audioContext.PlaySound(sound);
    }

    /// <summary>
    /// Escape aborts the bind. Otherwise each conflict is checked, and those in other controller
    /// maps are skipped. If nothing blocks the key, this handler creates the element itself and
    /// runs ProcessRemapping. The callback is then answered with Cancel if a conflict was shown, or
    /// with conflictResponse if not.
    /// </summary>
    private void InputMapper_ConflictFoundEvent(InputMapper.ConflictFoundEventData data)
    {
        Debug.Log("InputMapper Conflict");

        var assignment = data.assignment;

        // A negative contribution uses negativeDescriptiveName as is, while a positive one has the
        // posAxisTrimEnd characters trimmed from its end, to match the key the button was
        // registered under.
        string actionName = assignment.axisContribution == Pole.Negative
            ? assignment.action.negativeDescriptiveName
            : assignment.action.positiveDescriptiveName.TrimEnd(keybindConfig.posAxisTrimEnd);

        var curActionButton = uiInputActions[actionName];
        var sound = onKeyBindSuccessSfx;

        // Escape is never bound; Ignore leaves the map unchanged and no conflict is flagged.
        if (assignment.keyCode == KeyCode.Escape)
        {
            data.responseCallback.Invoke(InputMapper.ConflictResponse.Ignore);
            StopRemapping();

            curActionButton.RefreshDisplay(InputActionBindButton.InputActionState.Replace);
            audioContext.PlaySound(sound);
            return;
        }

        // Stays true only if every conflict lies in another map or belongs to an action that is
        // not user-assignable; only then is the element created below.
        bool mapConflictFree = true;
        foreach (var conflict in data.conflicts)
        {
            // Ignore any conflicts not in the same map.
            var elementMap = conflict.elementMap;
            if (conflict.controllerMapId != assignment.controllerMap.id)
            {
                Debug.Log("Conflict is not in the same map, ignore conflict ...");
                Debug.Log("Conflict is " + conflict.elementMap.actionDescriptiveName + ", " + conflict.elementMap.elementIdentifierName);
                continue;
            }

            // Same action: for a non-axis action, or an axis on the same pole, the key already
            // belongs here. The button shows Replace and nothing is created here. hasConflict
            // stays false, so the callback receives conflictResponse. An axis bound on the
            // opposite pole falls through and is handled like any other conflict.
            if (assignment.action.id == elementMap.actionId)
            {
                bool conflictIsAxis = assignment.action.type == InputActionType.Axis;
                bool sameAxisContribution = assignment.axisContribution == elementMap.axisContribution;
                if (!conflictIsAxis || sameAxisContribution) // Pertains to mouse buttons with double modifiers.
                {
                    // If it's an Axis, it's not a conflict.
                    Debug.Log(string.Format("Same action, axis: {0}, same contribution: {1}. Not treated as conflict.", conflictIsAxis, sameAxisContribution));
                    curActionButton.RefreshDisplay(InputActionBindButton.InputActionState.Replace);
                    mapConflictFree = false;
                    continue;
                }
            }

            string conflictActionName = elementMap.actionDescriptiveName.TrimEnd(keybindConfig.posAxisTrimEnd);
            Debug.Log(string.Format("New remapping {0} has conflict with {1} in {2}",
                assignment.elementIdentifier.name, conflictActionName, assignment.controllerMap.id));

            // A conflicting action the player may not reassign leaves mapConflictFree unchanged,
            // so the new binding still goes ahead.
            if (!conflict.action.userAssignable)
            {
                Debug.Log("Conflict is not assignable, but assignment should still go through.");
            }
            else
            {
                // Both buttons show Conflict, and hasConflict makes the callback below answer
                // Cancel.
                var otherActionButton = uiInputActions[conflictActionName];

                curActionButton.RefreshDisplay(InputActionBindButton.InputActionState.Conflict);
                otherActionButton.RefreshDisplay(InputActionBindButton.InputActionState.Conflict);

                mapConflictFree = false;
                hasConflict = true;
                sound = onKeyBindConflictSfx;
            }
        }

        // Conflict free
        if (mapConflictFree)
        {
            // The same prohibited-key rule as in the mapped handler; nothing has been created yet,
            // so there is nothing to delete.
            if (keybindConfig.IsProhibitedMapKeys(assignment.elementIdentifier.name, assignment.keyCode))
            {
                Debug.Log("Conflict with a key that is prohibited.");
                curActionButton.RefreshDisplay(InputActionBindButton.InputActionState.Conflict);
                sound = onKeyBindConflictSfx;
                hasConflict = true;
            }
            else
            {
                // Copies every field of the proposed assignment into a new element so
                // ProcessRemapping can run on the resulting ActionElementMap.
                var newElementmapping = new ElementAssignment(assignment.controllerType, assignment.elementType,
                    assignment.elementIdentifier.id, assignment.axisRange, assignment.keyCode,
                    assignment.modifierKeyFlags, assignment.action.id, assignment.axisContribution, assignment.invert);

                assignment.controllerMap.CreateElementMap(newElementmapping, out ActionElementMap assignmentAem);

                // A false return means the Interact-on-mouse case, whose element ProcessRemapping
                // has already removed.
                if (!ProcessRemapping(assignmentAem))
                {
                    curActionButton.RefreshDisplay(InputActionBindButton.InputActionState.Conflict);
                    sound = onKeyBindConflictSfx;
                    hasConflict = true;
                }
                else
                {
                    curActionButton.RefreshDisplay(InputActionBindButton.InputActionState.Replace);
                }
            }
        }

        // The callback gets the configured conflictResponse, or Cancel when a conflict was
        // shown to the player.
        data.responseCallback.Invoke(hasConflict ? InputMapper.ConflictResponse.Cancel : conflictResponse);
        audioContext.PlaySound(sound);
        StopRemapping();
    }

    /// <summary>
    /// Saved bindings are loaded before any button is created.
    /// </summary>
    private void SetAndInstantiatePossibleActionBindings()
    {
        LoadKBMControllerMapBindings();

        foreach (var inputActionItem in keybindConfig.ModifiableInputActions)
        {
            var _inputActionItem = inputActionItem;
            InputAction editActionInfo = ReInput.mapping.GetAction(_inputActionItem.actionId);
            // The localization text becomes the dictionary key; the Rewired action and its axis
            // range are looked up from the configured action id.
            CreateInputActionButton(_inputActionItem.localizationDetails.text, editActionInfo, _inputActionItem.axisRange);
        }
    }

    /// <summary>
    /// Registers the button under actionName, so a repeated name replaces the earlier dictionary
    /// entry. The localization entry is the table name, an underscore and the action name; for a
    /// table "Keys" and an action "Jump" the entry is "Keys_Jump".
    /// </summary>
    private void CreateInputActionButton(string actionName, InputAction action, AxisRange axisRange = AxisRange.Positive)
    {
        var newActionUIGO = Instantiate(uiInputActionPrefab, uiInputActionParent);

        var actionButton = newActionUIGO.GetComponentInChildren<InputActionBindButton>();
        actionButton.RefreshButtonPrompt(actionName, action, axisRange);
        actionButton.InvalidBindFeedbackDuration = invalidBindFeedbackDuration;

        uiInputActions[actionName] = actionButton;
        actionButton.OnStartInputKeyBinding.AddListener(StartBindingNewKey);
        var inputActionActionLocEvent = newActionUIGO.GetComponentInChildren<LocalizeStringEvent>();
        inputActionActionLocEvent.SetTable(keybindConfig.localizationAppendName);
        inputActionActionLocEvent.SetEntry($"{keybindConfig.localizationAppendName}_{actionName}");
    }

    /// <summary>
    /// Height equals the top and bottom padding, plus spacing between rows, plus the rows times the
    /// cell height. Example: 7 buttons in 2 columns gives ceil(3.5) = 4 rows; with 60-unit cells,
    /// 10 spacing and 20 padding on each side the height is 40 + 30 + 240 = 310.
    /// </summary>
    public void UpdateContentArea()
    {
        // Get layout group info
        var cellHeight = layoutGroup.cellSize.y;
        var vSpacing = layoutGroup.spacing.y;

        totalNumberColumns = layoutGroup.constraintCount;
        totalNumberRows = Mathf.CeilToInt(uiInputActions.Count / (float)totalNumberColumns);

        // Calculate and set new height for the rect transform.
        float newHeight = 0f;
        newHeight += layoutGroup.padding.top;
        newHeight += layoutGroup.padding.bottom;
        newHeight += vSpacing * (totalNumberRows - 1) + totalNumberRows * cellHeight;

        Vector2 contentDelta = contentAreaRectTransform.sizeDelta;
        contentDelta.y = newHeight;
        contentAreaRectTransform.sizeDelta = contentDelta;
    }

    /// <summary>
    /// Treats the order of the dictionary's values as a grid filled row by row with
    /// totalNumberColumns columns. Inactive buttons are skipped but still take their index. Example
    /// with 3 columns: index 4 is in the middle column, goes up to index 1, and goes down to index
    /// 7, or to the restore button when 7 is past the end.
    /// </summary>
    public void SetupNavigationForBindings(UIButton activationButton)
    {
        var totalButtons = uiInputActions.Count;
        var uiInputActionsIter = uiInputActions.Values;
        for (int r = 0; r < totalButtons; r++)
        {
            var uiInputActionButton = uiInputActionsIter.ElementAt(r);
            if (!uiInputActionButton.gameObject.activeSelf)
            {
                continue;
            }

            // The existing navigation is copied, so directions not set below keep their previous
            // targets; middle columns get no left or right target here.
            var uiNav = uiInputActionButton.navigation;
            uiNav.mode = Navigation.Mode.Explicit;

            // Set left navigation.
            int modC = r % totalNumberColumns;
            int maxModC = totalNumberColumns - 1;
            // First column: left leaves the grid through the activation button's previous link,
            // and right goes to the next button if one exists.
            if (modC == 0)
            {
                uiNav.selectOnLeft = activationButton.prevNavigationLink;

                int nextRightButton = r + 1;
                if (nextRightButton != totalButtons)
                {
                    var nextRightUiActionButton = uiInputActionsIter.ElementAt(nextRightButton);
                    uiNav.selectOnRight = nextRightUiActionButton;
                }
            }
            else if (modC == maxModC)
            {
                int nextLeftButton = r - 1;
                var nextLeftUiActionButton = uiInputActionsIter.ElementAt(nextLeftButton);
                uiNav.selectOnLeft = nextLeftUiActionButton;
            }

            // Set up navigation
            // Up
            int upButton = r - totalNumberColumns;
            // Buttons in the top row go up to the activation button.
            uiNav.selectOnUp = (upButton) < 0 ? activationButton : uiInputActionsIter.ElementAt(upButton);

            // Down
            int downButton = r + totalNumberColumns;
            // Buttons in the bottom row go down to the restore defaults button.
            uiNav.selectOnDown = (downButton >= totalButtons) ? restoreDefaultsBtn : uiInputActionsIter.ElementAt(downButton);

            // Apply changes
            uiInputActionButton.navigation = uiNav;
        }

        // Setup navigation for restore defaults.
        var restoreNav = restoreDefaultsBtn.navigation;
        // The restore button wraps between the grid's ends: up goes to the last button, down to
        // the first. It also needs at least one button, because ElementAt(totalButtons - 1) is
        // read.
        restoreNav.selectOnUp = uiInputActionsIter.ElementAt(totalButtons - 1);
        restoreNav.selectOnDown = uiInputActionsIter.ElementAt(0);
        restoreNav.selectOnLeft = activationButton.prevNavigationLink;
        restoreDefaultsBtn.navigation = restoreNav;
    }

    /// <summary>
    /// Copies the chosen anchor preset onto the anchoring group; the inventory layout centers the
    /// button and its text, the title layout aligns them to the left.
    /// </summary>
    public void SetRestoreDefaultPosition(bool shownInInventory)
    {
        var anchor = shownInInventory ? restoreDefaultInventory : restoreDefaultTitle;

        RectTransform currentTransform = restoreDefaultsAnchoringGrp;
        currentTransform.anchorMin = anchor.anchorMin;
        currentTransform.anchorMax = anchor.anchorMax;
        currentTransform.anchoredPosition = anchor.anchoredPosition;
        currentTransform.pivot = anchor.anchorPivot;

        restoreDefaultsLayoutGrp.childAlignment = shownInInventory ? TextAnchor.MiddleCenter : TextAnchor.MiddleLeft;
        restoreDefaultTMP.alignment = shownInInventory ? TextAlignmentOptions.Center : TextAlignmentOptions.MidlineLeft;
    }

    private void StartBindingNewKey(InputActionBindButton button, int playerIndex)
    {
        // Listener for each button's OnStartInputKeyBinding; runs as a coroutine so the remap can
        // wait a frame before the mappers start.
        StartCoroutine(StartRemapping(button, playerIndex));
    }

    /// <summary>
    /// The None state is pushed and isRemapping is set before anything can fail. The joystick
    /// branch stops at once, and otherwise a mapper event later calls StopRemapping, so the push
    /// gets its pop either way.
    /// </summary>
    private IEnumerator StartRemapping(InputActionBindButton button, int playerIndex)
    {
        var player = KBMPlayer;
        // Both maps are controller id 0, layout 0, in the ActionGroups category, the maps every
        // rebind edits.
        var mouseMap = player.controllers.maps.GetMap(ControllerType.Mouse, 0, (int)DefaultActionCategoriesIds.ActionGroups, 0);
        var keyboardMap = player.controllers.maps.GetMap(ControllerType.Keyboard, 0, (int)DefaultActionCategoriesIds.ActionGroups, 0);

        // Push None state
        // To avoid player moving around while remapping and to reset inputs
        inputContext.CreateInputStateCommand(InputStateCommand.Push, InputState.None);
        isRemapping = true;
        OnRemappingInProgress.Dispatch(true);

        // Get playerId.
        int pId = button.buttonState.HasFlag(UIButton.ButtonState.InteractedByMouse) 
            ? player.id : playerIndex; 

        // A joystick as the last active device is rejected as a conflict without starting the
        // mappers.
        if (ReInput.players.GetPlayer(pId).controllers.GetLastActiveController().type == ControllerType.Joystick)
        {
            button.RefreshDisplay(InputActionBindButton.InputActionState.Conflict);
            audioContext.PlaySound(onKeyBindConflictSfx);
            hasConflict = true;
            StopRemapping();
            yield break;
        }
        else
        {
            button.RefreshDisplay(InputActionBindButton.InputActionState.Pending);
        }

        audioContext.PlaySound(onKeyBindStartSfx);

        yield return null;

        // Both mappers capture for the same action and axis range, each writing into its own
        // device's map.
        inputMapper_Keyboard.Start(new InputMapper.Context()
        {
            actionId = button.Action.id,
            actionRange = button.AxisRange,
            controllerMap = keyboardMap
        });

        inputMapper_Mouse.Start(new InputMapper.Context()
        {
            actionId = button.Action.id,
            actionRange = button.AxisRange,
            controllerMap = mouseMap
        });

        Debug.Log("Start reading for inputs ... ");
    }

    // Returns true if the remap is conflict free.
    private bool ProcessRemapping(ActionElementMap aem)
    {
        Debug.LogFormat("Remapped: {0} to {1}", aem.actionDescriptiveName, aem.elementIdentifierName);
        var player = KBMPlayer;
        var aemCm = aem.controllerMap;

        var mouseMap = player.controllers.maps.GetFirstMapInCategory(player.controllers.Mouse, (int)DefaultActionCategoriesIds.ActionGroups);
        var keyboardMap = player.controllers.maps.GetFirstMapInCategory(player.controllers.Keyboard, (int)DefaultActionCategoriesIds.ActionGroups);
        // The opposite device's map: the keyboard map when the edit came from the mouse, otherwise
        // the mouse map.
        var otherNonEditedMaps = (aemCm == mouseMap) ? keyboardMap : mouseMap;

        // Interact may not be rebound to a mouse button; the new element is removed and the rebind
        // counts as a conflict.
        if (aem.actionId == (int)DefaultInputActionIds.InteractMouse && aemCm == mouseMap)
        {
            Debug.Log("Disable map interact to mouse inputs");
            aemCm.DeleteElementMap(aem.id);
            return false;
        }

        // Delete all action maps containing any element containing current aem action's id in the keyboard/controller map.
        Debug.LogFormat("Delete all other elements of the {0} action in this {1} map", aem.actionDescriptiveName, aemCm.controllerType);
        // Removes only elements on the same pole as aem and never aem itself; in ActionGroups maps
        // backup keys are reordered rather than deleted.
        ClearActionElementMapsBindedToAction(aemCm, aem, aem.actionId);

        // Remove all actions in other maps as well.
        Debug.LogFormat("Delete all other elements of the {0} action in the {1} map", aem.actionDescriptiveName, otherNonEditedMaps.controllerType);
        ClearActionElementMapsBindedToAction(otherNonEditedMaps, aem, aem.actionId);

        // Check if this remapped action is in any action group and sync up the world maps.
        ModifyOtherActionsFromCurrentRemap(aemCm, otherNonEditedMaps, aem);

        // Modify the other maps while we are at it ...
        // Remap world map as well if not edited.
        foreach (var actionCategory in ReInput.mapping.ActionCategories)
        {
            // World and ActionGroups are skipped; only the remaining categories receive copies.
            if (actionCategory.id == (int)DefaultActionCategoriesIds.World || actionCategory.id == (int)DefaultActionCategoriesIds.ActionGroups)
            {
                continue;
            }

            Debug.Log("Modifying " + actionCategory.name + " when world map is modified.");

            var maMouseMap = player.controllers.maps.GetFirstMapInCategory(player.controllers.Mouse, actionCategory.id); // In Arena Map
            var maKeyBoardMap = player.controllers.maps.GetFirstMapInCategory(player.controllers.Keyboard, actionCategory.id); // In Arena Map
            // Only a positive id is treated as a counterpart action in that category; zero or a
            // negative value leaves the category untouched.
            int otherActionId = keybindConfig.GetActionIdFromWorldActionId(actionCategory.id, aem.actionId);
            if (otherActionId > 0)
            {
                Debug.LogFormat("Delete all appropriate elements of the {0} action in the {1} maps", aem.actionDescriptiveName, actionCategory.name);
                ClearActionElementMapsBindedToAction(maMouseMap, aem, otherActionId);
                ClearActionElementMapsBindedToAction(maKeyBoardMap, aem, otherActionId);

                // After clearing the counterpart's old same-pole elements in both category maps,
                // it is rebuilt from the player's current bindings.
                ProcessAndRemapOtherMaps(player, maKeyBoardMap, maMouseMap, aem, otherActionId);
            }
        }

        DebugKeyboardMouseMaps();
        // User data is saved after every successful rebind.
        SaveKBMControllerMapBindings();
        return true;
    }

    /// <summary>
    /// Reorders an ActionElementMap and re-assigns.
    /// This is because without this, ActionElementMap with the same XBox Stick/Mouse axis would conlict otherwise.
    /// </summary>
    /// <param name="controllerMap"></param>
    /// <param name="aem"></param>
    private void ReorderActionElemeentMap(ControllerMap controllerMap, ActionElementMap aem)
    {
        // A null map or element leaves everything as it was.
        if (controllerMap == null || aem == null)
        {
            return;
        }

        controllerMap.DeleteElementMap(aem.id);

        // The recreated element copies the original's key, element, pole and action id, only as a
        // new entry in the same map.
        CreateElementMap(controllerMap, aem, aem.actionId, out ActionElementMap assignmentAem);
    }

    /// <summary>
    /// For every action id in the remapped action's group, all its elements on any pole are deleted
    /// from both KBM maps. The new key is then added for that id in the edited map only. Example:
    /// if the group holds ids A and B, both lose their old bindings and both gain the new key.
    /// </summary>
    private void ModifyOtherActionsFromCurrentRemap(ControllerMap controllerMap, ControllerMap otherControllerMap, ActionElementMap aem)
    {
        // Check if remapped action involves second or multiple actions (for e.g. forward is wasd and arrow keys)
        if (!keybindConfig.RetrieveInputActionGroup(aem.actionId, out actionGroupResult))
        {
            return;
        }
        // Check and remove all existing maps in our keyboard/mouse that is associated with any of the action ids in that group.
        foreach (var actionGroupId in actionGroupResult.actionGroupIds)
        {
            controllerMap.DeleteElementMapsWithAction(actionGroupId);
            otherControllerMap.DeleteElementMapsWithAction(actionGroupId);
            Debug.LogFormat("Deleted all Aem for action: {0} in both KBM map", ReInput.mapping.GetAction(actionGroupId).descriptiveName);

            // Remap new maps using this controllerMap.
            CreateElementMap(controllerMap, aem, actionGroupId, out ActionElementMap actionGroupAem);
        }
    }

    /// <summary>
    /// For each action in the counterpart's group, every non-joystick button element on the same
    /// pole as the new binding is copied into the category's keyboard or mouse map under
    /// otherActionId. Interact and CancelKey then regain Return and the left mouse button if those
    /// elements are absent.
    /// </summary>
    private void ProcessAndRemapOtherMaps(Player player, ControllerMap keyboardMap, ControllerMap mouseMap, ActionElementMap addedWorldAem, int otherActionId)
    {
        if (!keybindConfig.RetrieveInputActionGroup(otherActionId, out actionGroupResult))
        {
            return;
        }

        foreach (var actionGroupId in actionGroupResult.actionGroupIds)
        {
            // Searches all of the player's maps, not a single one, so bindings from ActionGroups
            // and World maps are both collected.
            player.controllers.maps.GetButtonMapsWithAction(actionGroupId, false, buttonMapsResults);
            foreach (var otherWorldAem in buttonMapsResults)
            {
                if (otherWorldAem.axisContribution == addedWorldAem.axisContribution 
                    && otherWorldAem.controllerMap.controllerType != ControllerType.Joystick) // Do not want joysticks to be added as well.
                {
                    Debug.Log($"World Action: {otherWorldAem.actionDescriptiveName}, Element: {otherWorldAem.elementIdentifierName}, Contribution: {otherWorldAem.axisContribution}");
                    // The target map is chosen by the source element's device, so keyboard
                    // bindings land in the category's keyboard map and mouse bindings in its mouse
                    // map.
                    var controllerMap = otherWorldAem.controllerMap.controllerType == ControllerType.Keyboard ? keyboardMap : mouseMap;
                    CreateElementMap(controllerMap, otherWorldAem, otherActionId, out ActionElementMap actionGroupAem);
                }
            }
        }

        if (otherActionId == (int)DefaultInputActionIds.Interact || otherActionId == (int)DefaultInputActionIds.CancelKey)
        {
            // Checks the element across the whole map, so Return bound to any action here stops it
            // being added.
            if (!keyboardMap.ContainsElementIdentifier((int)ElementIdentifierIds.Return))
            {
                keyboardMap.CreateElementMap(otherActionId, Pole.Positive, KeyCode.Return, ModifierKeyFlags.None);
            }

            if (!mouseMap.ContainsElementIdentifier((int)ElementIdentifierIds.LMB))
            {
                mouseMap.CreateElementMap(otherActionId, Pole.Positive, (int)ElementIdentifierIds.LMB, ControllerElementType.Button, AxisRange.Positive, false);
            }
        }
    }

    /// <summary>
    /// The null checks allow a call before Initialize. The pop is scheduled only while isRemapping
    /// is true, so repeated calls after one remap schedule just one restore.
    /// </summary>
    void StopRemapping()
    {
        inputMapper_Keyboard?.Stop();
        inputMapper_Mouse?.Stop();

        if (isRemapping)
        {
            isRemapping = false;
            StartCoroutine(RestoreInputs());
        }
    }

    /// <summary>
    /// Waits in unscaled time when a conflict was shown, so the feedback runs its full length even
    /// when time is paused. It then waits one more frame, pops the None state, clears hasConflict
    /// and reports that remapping has ended.
    /// </summary>
    IEnumerator RestoreInputs()
    {
        if (hasConflict)
        {
            yield return restoreInputDuration;
        }

        // Restore using None state next update.
        yield return null;
        // Pops the None state pushed in StartRemapping; one pop runs for each push.
        inputContext.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
        hasConflict = false;
        OnRemappingInProgress.Dispatch(false);
    }

    /// <summary>
    /// Loads the default keyboard, mouse and joystick maps for every player, including the system
    /// player, since GetPlayers is passed true. It then resets all buttons, stops any open capture
    /// and saves the defaults.
    /// </summary>
    private void RestoreDefaultKeyBindings(UIButton btn, int playerIndex)
    {
        foreach (var player in ReInput.players.GetPlayers(true))
        {
            player.controllers.maps.LoadDefaultMaps(ControllerType.Keyboard);
            player.controllers.maps.LoadDefaultMaps(ControllerType.Mouse);
            player.controllers.maps.LoadDefaultMaps(ControllerType.Joystick);
        }

        RefreshAllInputActionsDisplay();

        DebugKeyboardMouseMaps();

        btn.DeselectConfirm();
        // Sets the Selected flag again after DeselectConfirm, so the button still counts as
        // selected.
        btn.buttonState |= UIButton.ButtonState.Selected;
        audioContext.PlaySound(onRestoreDefaultSfx);
        // StopRemapping pops the None state only after a matching push from StartRemapping.
        StopRemapping();

        SaveKBMControllerMapBindings();
    }

    private void RefreshAllInputActionsDisplay()
    {
        foreach (var bindButton in uiInputActions.Values)
        {
            bindButton.RefreshDisplay(InputActionBindButton.InputActionState.Replace);
        }
    }

    /// <summary>
    /// Skips aem itself and any element on a different pole. Backup keys in the ActionGroups
    /// category are deleted and recreated instead of removed, so they stay bound.
    /// </summary>
    private void ClearActionElementMapsBindedToAction(ControllerMap controllerMap, ActionElementMap aem, int actionId)
    {
        controllerMap.GetButtonMapsWithAction(actionId, false, buttonMapsResults);
        foreach (var elementMapOther in buttonMapsResults)
        {
            // Jump if it's the same actionElementMap or the other map isn't on the same axis contribution.
            if (elementMapOther == aem || elementMapOther.axisContribution != aem.axisContribution)
            {
                continue;
            }

            // The backup exception applies only to ActionGroups maps; in every other category a
            // matching element is deleted outright.
            if (controllerMap.categoryId == (int)DefaultActionCategoriesIds.ActionGroups && keybindConfig.IsBackupKeys(elementMapOther.elementIdentifierName, elementMapOther.keyCode))
            {
                // Do not clear actionElementMaps that are backup keys, just rearrange them
                // For e.g. when remapping interact to left trigger, E key would then be shifted to second element
                ReorderActionElemeentMap(controllerMap, elementMapOther);
            }
            else // Delete in general
            {
                controllerMap.DeleteElementMap(elementMapOther.id);
                Debug.LogFormat("Deleted: {0}({1}) in the {2} map", elementMapOther.actionDescriptiveName,
                                                                    elementMapOther.elementIdentifierName,
                                                                    controllerMap.controllerType);
            }
        }
    }

    /// <summary>
    /// The copy takes its controller type, element, range, key, modifiers, pole and invert flag
    /// from the source element, which may come from another map, and swaps in only replaceActionId
    /// as its action. It is then created in the given controllerMap.
    /// </summary>
    private void CreateElementMap(ControllerMap controllerMap, ActionElementMap newElementMapping, int replaceActionId, out ActionElementMap assignmentAem)
    {
        var newAssignment = new ElementAssignment(
            newElementMapping.controllerMap.controllerType, newElementMapping.elementType, newElementMapping.elementIdentifierId,
            newElementMapping.axisRange, newElementMapping.keyCode, newElementMapping.modifierKeyFlags, replaceActionId,
            newElementMapping.axisContribution, newElementMapping.invert
        );

        controllerMap.CreateElementMap(newAssignment, out assignmentAem);
        Debug.LogFormat("Creating new element: {0}({1}) in {2} map", assignmentAem.actionDescriptiveName,
                                                                    assignmentAem.elementIdentifierName,
                                                                    controllerMap.controllerType);
    }

    void SaveKBMControllerMapBindings()
    {
        // Saves all user data held by the store, not just this player's keyboard and mouse maps.
        ReInput.userDataStore.Save();
    }

    void LoadKBMControllerMapBindings()
    {
        // Loads all stored user data, before the buttons are built in
        // SetAndInstantiatePossibleActionBindings.
        ReInput.userDataStore.Load();
    }

    private void UpdateControllerMappings(int playerId)
    {
        var kbmId = Gardaro.SingletonMonoBehaviour<ControllerManager>.Instance.GetKBMPlayerID();
        // Other players' assignments are ignored; only the KBM player's mouse and keyboard id 0
        // data is reloaded.
        if (kbmId == playerId)
        {
            ReInput.userDataStore.LoadControllerData(kbmId, ControllerType.Mouse, 0);
            ReInput.userDataStore.LoadControllerData(kbmId, ControllerType.Keyboard, 0);
        }
    }

    /// <summary>
    /// Logs one block for each keyboard map, then one for each mouse map, of the KBM player,
    /// listing every button element as its action name and element name under the map's category
    /// id.
    /// </summary>
    private void DebugKeyboardMouseMaps()
    {
        var rewiredPlayer = KBMPlayer;
        string debugLogString = string.Empty;
        foreach (var map in rewiredPlayer.controllers.maps.GetMaps(ControllerType.Keyboard, 0))
        {
            debugLogString += string.Format("Keyboard map {0}:\n", map.categoryId);
            for (int i = 0; i < map.buttonMapCount; i++)
            {
                var aem = map.GetButtonMap(i);
                debugLogString += "   " + aem.actionDescriptiveName + ", " + aem.elementIdentifierName + "\n";
            }
        }

        debugLogString += "\n";

        foreach (var map in rewiredPlayer.controllers.maps.GetMaps(ControllerType.Mouse, 0))
        {
            debugLogString += string.Format("Mouse map {0}:\n", map.categoryId);
            for (int i = 0; i < map.buttonMapCount; i++)
            {
                var aem = map.GetButtonMap(i);
                debugLogString += "   " + aem.actionDescriptiveName + ", " + aem.elementIdentifierName + "\n";
            }
        }

        Debug.Log(debugLogString);
    }
}
