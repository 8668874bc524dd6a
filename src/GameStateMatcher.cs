/// <summary>
/// Cached matchers for the GameState context, one per component, each matching entities that hold
/// that single component.
/// </summary>
public sealed class GameStateMatcher {

    /// <summary>
    /// Built lazily on first read. The getter calls AllOf with the single CoOpMode index, then
    /// casts the returned interface to the concrete Matcher so it can set componentNames from the
    /// lookup table. This lets the matcher report component names rather than bare indices. The
    /// result is stored in _matcherCoOpMode, so every later read returns that same instance. Each
    /// property below repeats this pattern with its own component index and its own backing field,
    /// so adding a component means adding both a property and a field.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> CoOpMode { get { if (_matcherCoOpMode == null) { var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.CoOpMode); matcher.componentNames = GameStateComponentsLookup.componentNames; _matcherCoOpMode = matcher; } return _matcherCoOpMode; } }
    /// <summary>
    /// Matches any entity that holds Crystal, whatever else it holds, because AllOf with one index
    /// tests only that index.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> Crystal { get { if (_matcherCrystal == null) { var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.Crystal); matcher.componentNames = GameStateComponentsLookup.componentNames; _matcherCrystal = matcher; } return _matcherCrystal; } }
    /// <summary>
    /// Listener components get matchers separate from the value they sit beside. This one matches
    /// entities holding CrystalListener even when Crystal is absent, so requiring both needs
    /// AllOf(Crystal, CrystalListener).
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> CrystalListener { get { if (_matcherCrystalListener == null) { var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.CrystalListener); matcher.componentNames = GameStateComponentsLookup.componentNames; _matcherCrystalListener = matcher; } return _matcherCrystalListener; } }
    /// <summary>
    /// Matches entities holding Destroyed. The cached instance keeps only component indices and
    /// names, not entities.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> Destroyed { get { if (_matcherDestroyed == null) { var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.Destroyed); matcher.componentNames = GameStateComponentsLookup.componentNames; _matcherDestroyed = matcher; } return _matcherDestroyed; } }
    public static Entitas.IMatcher<GameStateEntity> Experience { get { if (_matcherExperience == null) { var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.Experience); matcher.componentNames = GameStateComponentsLookup.componentNames; _matcherExperience = matcher; } return _matcherExperience; } }
    public static Entitas.IMatcher<GameStateEntity> ExperienceListener { get { if (_matcherExperienceListener == null) { var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.ExperienceListener); matcher.componentNames = GameStateComponentsLookup.componentNames; _matcherExperienceListener = matcher; } return _matcherExperienceListener; } }
    /// <summary>
    /// An entity without GameJustCompleted simply fails to match. The getter itself never looks at
    /// entities; it only builds and caches the matcher.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> GameJustCompleted { get { if (_matcherGameJustCompleted == null) { var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.GameJustCompleted); matcher.componentNames = GameStateComponentsLookup.componentNames; _matcherGameJustCompleted = matcher; } return _matcherGameJustCompleted; } }
    public static Entitas.IMatcher<GameStateEntity> GameStateDestroyedListener { get { if (_matcherGameStateDestroyedListener == null) { var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.GameStateDestroyedListener); matcher.componentNames = GameStateComponentsLookup.componentNames; _matcherGameStateDestroyedListener = matcher; } return _matcherGameStateDestroyedListener; } }
    public static Entitas.IMatcher<GameStateEntity> Gold { get { if (_matcherGold == null) { var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.Gold); matcher.componentNames = GameStateComponentsLookup.componentNames; _matcherGold = matcher; } return _matcherGold; } }
    public static Entitas.IMatcher<GameStateEntity> GoldListener { get { if (_matcherGoldListener == null) { var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.GoldListener); matcher.componentNames = GameStateComponentsLookup.componentNames; _matcherGoldListener = matcher; } return _matcherGoldListener; } }
    public static Entitas.IMatcher<GameStateEntity> InGame { get { if (_matcherInGame == null) { var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.InGame); matcher.componentNames = GameStateComponentsLookup.componentNames; _matcherInGame = matcher; } return _matcherInGame; } }
    public static Entitas.IMatcher<GameStateEntity> LastOverworldPortalLocation { get { if (_matcherLastOverworldPortalLocation == null) { var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.LastOverworldPortalLocation); matcher.componentNames = GameStateComponentsLookup.componentNames; _matcherLastOverworldPortalLocation = matcher; } return _matcherLastOverworldPortalLocation; } }
    public static Entitas.IMatcher<GameStateEntity> Level { get { if (_matcherLevel == null) { var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.Level); matcher.componentNames = GameStateComponentsLookup.componentNames; _matcherLevel = matcher; } return _matcherLevel; } }
    public static Entitas.IMatcher<GameStateEntity> LevelListener { get { if (_matcherLevelListener == null) { var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.LevelListener); matcher.componentNames = GameStateComponentsLookup.componentNames; _matcherLevelListener = matcher; } return _matcherLevelListener; } }
    /// <summary>
    /// PauseCommand and Pause use distinct lookup indices and distinct cache fields, so a matcher
    /// for one never matches an entity that holds only the other.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> PauseCommand { get { if (_matcherPauseCommand == null) { var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.PauseCommand); matcher.componentNames = GameStateComponentsLookup.componentNames; _matcherPauseCommand = matcher; } return _matcherPauseCommand; } }
    public static Entitas.IMatcher<GameStateEntity> Pause { get { if (_matcherPause == null) { var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.Pause); matcher.componentNames = GameStateComponentsLookup.componentNames; _matcherPause = matcher; } return _matcherPause; } }
    public static Entitas.IMatcher<GameStateEntity> QuestFastForwardData { get { if (_matcherQuestFastForwardData == null) { var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.QuestFastForwardData); matcher.componentNames = GameStateComponentsLookup.componentNames; _matcherQuestFastForwardData = matcher; } return _matcherQuestFastForwardData; } }
    /// <summary>
    /// This is the last of the per-component getters. Its field, like every cache field below, is
    /// written once, when its getter first finds it null.
    /// </summary>
    public static Entitas.IMatcher<GameStateEntity> SpellItemData { get { if (_matcherSpellItemData == null) { var matcher = (Entitas.Matcher<GameStateEntity>)Entitas.Matcher<GameStateEntity>.AllOf(GameStateComponentsLookup.SpellItemData); matcher.componentNames = GameStateComponentsLookup.componentNames; _matcherSpellItemData = matcher; } return _matcherSpellItemData; } }

    /// <summary>
    /// Passes straight through to Entitas, so a new all-of matcher is built on every call and is
    /// not cached, and this method sets no componentNames. Indices should come from
    /// GameStateComponentsLookup; for example, AllOf(GameStateComponentsLookup.Gold,
    /// GameStateComponentsLookup.Level) matches only entities holding both.
    /// </summary>
    public static Entitas.IAllOfMatcher<GameStateEntity> AllOf(params int[] indices) {
        return Entitas.Matcher<GameStateEntity>.AllOf(indices);
    }

    /// <summary>
    /// Combines existing matchers by the indices they hold, so AllOf(Gold, Level) with the cached
    /// properties requires both components, just as the index form does.
    /// </summary>
    public static Entitas.IAllOfMatcher<GameStateEntity> AllOf(params Entitas.IMatcher<GameStateEntity>[] matchers) {
        return Entitas.Matcher<GameStateEntity>.AllOf(matchers);
    }

    /// <summary>
    /// The any-of counterpart: an entity matches if it holds at least one listed index, so AnyOf of
    /// the Gold and Crystal indices matches an entity that holds only Gold. It is also built fresh
    /// on each call.
    /// </summary>
    public static Entitas.IAnyOfMatcher<GameStateEntity> AnyOf(params int[] indices) {
        return Entitas.Matcher<GameStateEntity>.AnyOf(indices);
    }

    /// <summary>
    /// The matcher form of AnyOf: AnyOf(Gold, Crystal) with the cached properties matches entities
    /// holding either component.
    /// </summary>
    public static Entitas.IAnyOfMatcher<GameStateEntity> AnyOf(params Entitas.IMatcher<GameStateEntity>[] matchers) {
        return Entitas.Matcher<GameStateEntity>.AnyOf(matchers);
    }

    /// <summary>
    /// Backing caches for the getters above, one per component. Each stays null until its getter
    /// first runs, and because the fields are static, that one instance is shared by every caller
    /// in the process.
    /// </summary>
    static Entitas.IMatcher<GameStateEntity> _matcherCoOpMode;
    static Entitas.IMatcher<GameStateEntity> _matcherCrystal;
    static Entitas.IMatcher<GameStateEntity> _matcherCrystalListener;
    static Entitas.IMatcher<GameStateEntity> _matcherDestroyed;
    static Entitas.IMatcher<GameStateEntity> _matcherExperience;
    static Entitas.IMatcher<GameStateEntity> _matcherExperienceListener;
    static Entitas.IMatcher<GameStateEntity> _matcherGameJustCompleted;
    static Entitas.IMatcher<GameStateEntity> _matcherGameStateDestroyedListener;
    static Entitas.IMatcher<GameStateEntity> _matcherGold;
    static Entitas.IMatcher<GameStateEntity> _matcherGoldListener;
    static Entitas.IMatcher<GameStateEntity> _matcherInGame;
    static Entitas.IMatcher<GameStateEntity> _matcherLastOverworldPortalLocation;
    static Entitas.IMatcher<GameStateEntity> _matcherLevel;
    static Entitas.IMatcher<GameStateEntity> _matcherLevelListener;
    static Entitas.IMatcher<GameStateEntity> _matcherPauseCommand;
    static Entitas.IMatcher<GameStateEntity> _matcherPause;
    static Entitas.IMatcher<GameStateEntity> _matcherQuestFastForwardData;
    static Entitas.IMatcher<GameStateEntity> _matcherSpellItemData;
}
