/// <summary>
/// Systems run in the order they are added, so moving an Add line changes which event's listeners
/// are notified first.
/// </summary>
public sealed class GUIEventSystems : Feature {

    public GUIEventSystems(Contexts contexts) {
        Add(new GUIDestroyedEventSystem(contexts));
        Add(new PlayerUIButtonSelectConfirmEventSystem(contexts));
        Add(new PlayerUIButtonSelectConfirmHeldEventSystem(contexts));
        Add(new PlayerUIButtonSelectionEventSystem(contexts));
        Add(new UIButtonHeldConfirmedNormalizedSampleEventSystem(contexts));
        Add(new UICommandEventSystem(contexts));
        Add(new UICommandReleasedEventSystem(contexts));
        Add(new UIInventoryTabLinkEventSystem(contexts));
        Add(new UIPanelDisplayStatusEventSystem(contexts));
    }
}
