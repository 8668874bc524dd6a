public sealed partial class CombatMatcher {

    /// <summary>
    /// Cache for the AnyUpdatedManaEventListener matcher; it is null until the getter runs.
    /// </summary>
    static Entitas.IMatcher<CombatEntity> _matcherAnyUpdatedManaEventListener;

    /// <summary>
    /// Matches entities that hold AnyUpdatedManaEventListener, using the same lazy build and
    /// componentNames setup as the other matchers.
    /// </summary>
    public static Entitas.IMatcher<CombatEntity> AnyUpdatedManaEventListener {
        get {
            if (_matcherAnyUpdatedManaEventListener == null) {
                var matcher = (Entitas.Matcher<CombatEntity>)Entitas.Matcher<CombatEntity>.AllOf(CombatComponentsLookup.AnyUpdatedManaEventListener);
                matcher.componentNames = CombatComponentsLookup.componentNames;
                _matcherAnyUpdatedManaEventListener = matcher;
            }

            return _matcherAnyUpdatedManaEventListener;
        }
    }

    /// <summary>
    /// An entity must have every listed index to match. For example,
    /// AllOf(CombatComponentsLookup.Mana, CombatComponentsLookup.ManaRegen) accepts an entity only
    /// if it has both components.
    /// </summary>
    public static Entitas.IAllOfMatcher<CombatEntity> AllOf(params int[] indices) {
        return Entitas.Matcher<CombatEntity>.AllOf(indices);
    }

    /// <summary>
    /// Merges existing matchers such as CombatMatcher.Position and CombatMatcher.Direction into one
    /// matcher that requires all of their components.
    /// </summary>
    public static Entitas.IAllOfMatcher<CombatEntity> AllOf(params Entitas.IMatcher<CombatEntity>[] matchers) {
        return Entitas.Matcher<CombatEntity>.AllOf(matchers);
    }

    /// <summary>
    /// Matches when at least one listed index is present. An entity holding only Mana passes
    /// AnyOf(Mana, ManaRegen).
    /// </summary>
    public static Entitas.IAnyOfMatcher<CombatEntity> AnyOf(params int[] indices) {
        return Entitas.Matcher<CombatEntity>.AnyOf(indices);
    }

    /// <summary>
    /// The matcher-based form of AnyOf. It passes the given matchers straight to Entitas and
    /// returns the result as IAnyOfMatcher.
    /// </summary>
    public static Entitas.IAnyOfMatcher<CombatEntity> AnyOf(params Entitas.IMatcher<CombatEntity>[] matchers) {
        return Entitas.Matcher<CombatEntity>.AnyOf(matchers);
    }
}
