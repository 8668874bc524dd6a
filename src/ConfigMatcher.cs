public sealed partial class ConfigMatcher {

    /// <summary>
    /// Thin wrappers so that callers get matchers typed to ConfigEntity.
    /// </summary>
    public static Entitas.IAllOfMatcher<ConfigEntity> AllOf(params int[] indices) {
        return Entitas.Matcher<ConfigEntity>.AllOf(indices);
    }

    public static Entitas.IAllOfMatcher<ConfigEntity> AllOf(params Entitas.IMatcher<ConfigEntity>[] matchers) {
          return Entitas.Matcher<ConfigEntity>.AllOf(matchers);
    }

    public static Entitas.IAnyOfMatcher<ConfigEntity> AnyOf(params int[] indices) {
          return Entitas.Matcher<ConfigEntity>.AnyOf(indices);
    }

    public static Entitas.IAnyOfMatcher<ConfigEntity> AnyOf(params Entitas.IMatcher<ConfigEntity>[] matchers) {
          return Entitas.Matcher<ConfigEntity>.AnyOf(matchers);
    }

    static Entitas.IMatcher<ConfigEntity> _matcherDrawDistance;

    /// <summary>
    /// Built once and cached, so every call returns the same matcher instance. Setting
    /// componentNames only makes its ToString print names instead of indices.
    /// </summary>
    public static Entitas.IMatcher<ConfigEntity> DrawDistance {
        get {
            if (_matcherDrawDistance == null) {
                var matcher = (Entitas.Matcher<ConfigEntity>)Entitas.Matcher<ConfigEntity>.AllOf(ConfigComponentsLookup.DrawDistance);
                matcher.componentNames = ConfigComponentsLookup.componentNames;
                _matcherDrawDistance = matcher;
            }

            return _matcherDrawDistance;
        }
    }

    static Entitas.IMatcher<ConfigEntity> _matcherScreenResolution;

    /// <summary>
    /// Cached on first read, the same way as DrawDistance.
    /// </summary>
    public static Entitas.IMatcher<ConfigEntity> ScreenResolution {
        get {
            if (_matcherScreenResolution == null) {
                var matcher = (Entitas.Matcher<ConfigEntity>)Entitas.Matcher<ConfigEntity>.AllOf(ConfigComponentsLookup.ScreenResolution);
                matcher.componentNames = ConfigComponentsLookup.componentNames;
                _matcherScreenResolution = matcher;
            }

            return _matcherScreenResolution;
        }
    }
}
