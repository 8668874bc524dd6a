public sealed partial class CombatContext : Entitas.Context<CombatEntity>
{
    /// <summary>
    /// Builds on the generated component count, names and types; entity numbering starts at 0, and
    /// each entity gets a SafeAERC reference counter.
    /// </summary>
    public CombatContext() : base(
        CombatComponentsLookup.TotalComponents,
        0,
        new Entitas.ContextInfo(
            "Combat",
            CombatComponentsLookup.componentNames,
            CombatComponentsLookup.componentTypes
        ),
        (entity) => new Entitas.SafeAERC(entity),
        () => new CombatEntity()
    ) { }
}
