using UnityEngine;

public sealed partial class ConfigEntity : Entitas.Entity {

    public DrawDistanceComponent drawDistance { get { return (DrawDistanceComponent)GetComponent(ConfigComponentsLookup.DrawDistance); } }

    public bool hasDrawDistance { get { return HasComponent(ConfigComponentsLookup.DrawDistance); } }

    /// <summary>
    /// Entitas throws if the entity already has this component; use ReplaceDrawDistance to change
    /// an existing value.
    /// </summary>
    public void AddDrawDistance(float newValue) {
        var index = ConfigComponentsLookup.DrawDistance;
        var component = (DrawDistanceComponent)CreateComponent(index, typeof(DrawDistanceComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Builds a fresh component rather than editing the current one, so the change raises a replace
    /// event that reactive systems can collect. If the component is absent, it is added.
    /// </summary>
    public void ReplaceDrawDistance(float newValue) {
        var index = ConfigComponentsLookup.DrawDistance;
        var component = (DrawDistanceComponent)CreateComponent(index, typeof(DrawDistanceComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveDrawDistance() {
        RemoveComponent(ConfigComponentsLookup.DrawDistance);
    }

    public ScreenResolutionComponent screenResolution { get { return (ScreenResolutionComponent)GetComponent(ConfigComponentsLookup.ScreenResolution); } }

    public bool hasScreenResolution { get { return HasComponent(ConfigComponentsLookup.ScreenResolution); } }

    /// <summary>
    /// Follows the same rules as DrawDistance: Add throws on an existing component, and Replace
    /// builds a fresh one.
    /// </summary>
    public void AddScreenResolution(Resolution newValue) {
        var index = ConfigComponentsLookup.ScreenResolution;
        var component = (ScreenResolutionComponent)CreateComponent(index, typeof(ScreenResolutionComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceScreenResolution(Resolution newValue) {
        var index = ConfigComponentsLookup.ScreenResolution;
        var component = (ScreenResolutionComponent)CreateComponent(index, typeof(ScreenResolutionComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveScreenResolution() {
        RemoveComponent(ConfigComponentsLookup.ScreenResolution);
    }
}
