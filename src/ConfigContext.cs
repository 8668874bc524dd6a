using UnityEngine;

public sealed partial class ConfigContext : Entitas.Context<ConfigEntity> {

    /// <summary>
    /// Passes the component count, a starting creation index of 0, and a factory that gives each
    /// entity its own reference counter.
    /// </summary>
    public ConfigContext()
        : base(
            ConfigComponentsLookup.TotalComponents,
            0,
            new Entitas.ContextInfo(
                "Config",
                ConfigComponentsLookup.componentNames,
                ConfigComponentsLookup.componentTypes
            ),
            (entity) => new Entitas.SafeAERC(entity),
            () => new ConfigEntity()
        ) {
    }

    /// <summary>
    /// DrawDistance lives on a single entity. GetSingleEntity returns null when there is none and
    /// throws if there are several.
    /// </summary>
    public ConfigEntity drawDistanceEntity { get { return GetGroup(ConfigMatcher.DrawDistance).GetSingleEntity(); } }

    public DrawDistanceComponent drawDistance { get { return drawDistanceEntity.drawDistance; } }

    public bool hasDrawDistance { get { return drawDistanceEntity != null; } }

    /// <summary>
    /// Throws rather than creating a second DrawDistance entity, which would break the
    /// single-entity getter.
    /// </summary>
    public ConfigEntity SetDrawDistance(float newValue) {
        if (hasDrawDistance) {
            throw new Entitas.EntitasException("Could not set DrawDistance!\n" + this + " already has an entity with DrawDistanceComponent!",
                "You should check if the context already has a drawDistanceEntity before setting it or use context.ReplaceDrawDistance().");
        }
        var entity = CreateEntity();
        entity.AddDrawDistance(newValue);
        return entity;
    }

    public void ReplaceDrawDistance(float newValue) {
        var entity = drawDistanceEntity;
        if (entity == null) {
            entity = SetDrawDistance(newValue);
        } else {
            entity.ReplaceDrawDistance(newValue);
        }
    }

    /// <summary>
    /// Destroys the whole entity, not just this component. Requires an existing DrawDistance
    /// entity, or drawDistanceEntity is null here.
    /// </summary>
    public void RemoveDrawDistance() {
        drawDistanceEntity.Destroy();
    }
}
