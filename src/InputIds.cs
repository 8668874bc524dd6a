/// <summary>
/// Views on the input action ids (RewiredConsts.Action) that UI commands carry as inputTypeID.
/// </summary>
public enum UIInputType
{
    MapCamZoomAdjust = RewiredConsts.Action.UI_Navigation_MapZoom,
    MapCamZoomReset = RewiredConsts.Action.UI_Navigation_Mode_Toggle,
    MapCamTrackSelectionChange = RewiredConsts.Action.UI_Click,
}

/// <summary>
/// The rebindable buttons the map screens react to, by input action id.
/// </summary>
public enum AssignableButtons
{
    Back = RewiredConsts.Action.Interact_Cancel,
    MapMarkerAddRemove = RewiredConsts.Action.Interact,
}

/// <summary>
/// Input action ids that the key rebinding treats specially.
/// </summary>
public enum DefaultInputActionIds
{
    /// <summary>
    /// The UI category's counterpart of the world interact (KeybindConfig, category 2: 16 gives 14),
    /// which keeps Return and the left mouse button whatever key interact is rebound to.
    /// </summary>
    Interact = RewiredConsts.Action.Confirm,
    /// <summary>
    /// The UI category's cancel (ControllerManager reads it from the system player's category-2 maps).
    /// </summary>
    CancelKey = RewiredConsts.Action.Interact_Cancel,
    /// <summary>
    /// The world interact as the player rebinds it, which may not be bound to a mouse button.
    /// </summary>
    InteractMouse = RewiredConsts.Action.Interact,
}

/// <summary>
/// Rewired map category ids: World holds the world maps (ControllerGlyphs reads the joystick's from
/// category 1), ActionGroups the keyboard and mouse bindings the player edits. Categories 2 (UI) and 3
/// (System) follow the edited world actions (KeybindConfig.GetActionIdFromWorldActionId), so
/// ActionGroups is none of 1-3; 0 is Rewired's own Default.
/// </summary>
public enum DefaultActionCategoriesIds
{
    World = 1,
    ActionGroups = 4,
}

/// <summary>
/// Keys of the InputAxis entity index (player ids).
/// </summary>
public static class InputAxis
{
    /// <summary>
    /// Player 1's axis entity.
    /// </summary>
    public const int PlayerPortrait1HorizontalReversed = 0;
}
