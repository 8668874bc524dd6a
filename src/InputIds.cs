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
    Interact = RewiredConsts.Action.Interact,
    CancelKey = RewiredConsts.Action.Interact_Cancel,
    /// <summary>
    /// Interact bound to the mouse only, which may not be rebound through the mouse map.
    /// </summary>
    InteractMouse = 18,
}

/// <summary>
/// Rewired map category ids: World holds the world maps, ActionGroups the keyboard and mouse
/// bindings the player edits.
/// </summary>
public enum DefaultActionCategoriesIds
{
    Default = 0,
    World = 1,
    ActionGroups = 2,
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
