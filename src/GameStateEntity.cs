using DG.Tweening;
using ProjectStar;
using UnityEngine;
using UnityEngine.Playables;

public sealed partial class GameStateEntity : Entitas.Entity, IDestroyedEntity {

    /// <summary>
    /// Flag components carry no data, so one shared static instance stands in whenever this index's
    /// pool is empty. Several entities may hold the same object at once.
    /// </summary>
    static readonly CoOpModeComponent coOpModeComponent = new CoOpModeComponent();

    public bool isCoOpMode {
        get { return HasComponent(GameStateComponentsLookup.CoOpMode); }
        set {
            // The equality check makes the setter idempotent. Adding a flag that is already
            // present, or removing one that is absent, would otherwise throw.
            if (value != isCoOpMode) {
                var index = GameStateComponentsLookup.CoOpMode;
                if (value) {
                    // A pooled instance is reused before falling back to the shared one, so
                    // toggling the flag allocates nothing.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : coOpModeComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public CrystalComponent crystal { get { return (CrystalComponent)GetComponent(GameStateComponentsLookup.Crystal); } }

    public bool hasCrystal { get { return HasComponent(GameStateComponentsLookup.Crystal); } }

    /// <summary>
    /// Throws if Crystal is already present; use ReplaceCrystal when the component may already
    /// exist.
    /// </summary>
    public void AddCrystal(ValueGauge newValue) {
        var index = GameStateComponentsLookup.Crystal;
        // CreateComponent can return a pooled instance that still holds an earlier value, so every
        // field is assigned before attaching.
        var component = (CrystalComponent)CreateComponent(index, typeof(CrystalComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Also adds Crystal when it is absent, and raises a replace notification rather than an add.
    /// </summary>
    public void ReplaceCrystal(ValueGauge newValue) {
        var index = GameStateComponentsLookup.Crystal;
        var component = (CrystalComponent)CreateComponent(index, typeof(CrystalComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCrystal() {
        RemoveComponent(GameStateComponentsLookup.Crystal);
    }

    public CrystalListenerComponent crystalListener { get { return (CrystalListenerComponent)GetComponent(GameStateComponentsLookup.CrystalListener); } }

    public bool hasCrystalListener { get { return HasComponent(GameStateComponentsLookup.CrystalListener); } }

    public void AddCrystalListener(System.Collections.Generic.List<ICrystalListener> newValue) {
        var index = GameStateComponentsLookup.CrystalListener;
        var component = (CrystalListenerComponent)CreateComponent(index, typeof(CrystalListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceCrystalListener(System.Collections.Generic.List<ICrystalListener> newValue) {
        var index = GameStateComponentsLookup.CrystalListener;
        var component = (CrystalListenerComponent)CreateComponent(index, typeof(CrystalListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCrystalListener() {
        RemoveComponent(GameStateComponentsLookup.CrystalListener);
    }

    /// <summary>
    /// The existing list is changed in place and then swapped in through Replace, so observers of
    /// CrystalListener see the change. A listener added twice stays in the list twice.
    /// </summary>
    public void AddCrystalListener(ICrystalListener value) {
        var listeners = hasCrystalListener
            ? crystalListener.value
            : new System.Collections.Generic.List<ICrystalListener>();
        listeners.Add(value);
        ReplaceCrystalListener(listeners);
    }

    /// <summary>
    /// Requires hasCrystalListener; reading crystalListener without the component throws.
    /// List.Remove drops only the first matching entry and ignores a listener that is not in the
    /// list.
    /// </summary>
    public void RemoveCrystalListener(ICrystalListener value, bool removeComponentWhenEmpty = true) {
        var listeners = crystalListener.value;
        listeners.Remove(value);
        // With removeComponentWhenEmpty false, an empty list stays attached and later adds reuse
        // it instead of creating a new list.
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveCrystalListener();
        } else {
            ReplaceCrystalListener(listeners);
        }
    }

    /// <summary>
    /// Same shared-instance scheme as CoOpMode: Destroyed holds no state, so one instance can back
    /// every entity.
    /// </summary>
    static readonly ProjectStar.DestroyedComponent destroyedComponent = new ProjectStar.DestroyedComponent();

    /// <summary>
    /// Guarded like isCoOpMode, so setting the current value again is a no-op and fires no event.
    /// </summary>
    public bool isDestroyed {
        get { return HasComponent(GameStateComponentsLookup.Destroyed); }
        set {
            if (value != isDestroyed) {
                var index = GameStateComponentsLookup.Destroyed;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : destroyedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public ExperienceComponent experience { get { return (ExperienceComponent)GetComponent(GameStateComponentsLookup.Experience); } }

    public bool hasExperience { get { return HasComponent(GameStateComponentsLookup.Experience); } }

    /// <summary>
    /// Same rules as AddCrystal: throws if Experience already exists, and the pooled instance has
    /// its value overwritten before attaching.
    /// </summary>
    public void AddExperience(ValueGauge newValue) {
        var index = GameStateComponentsLookup.Experience;
        var component = (ExperienceComponent)CreateComponent(index, typeof(ExperienceComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds Experience when it is absent.
    /// </summary>
    public void ReplaceExperience(ValueGauge newValue) {
        var index = GameStateComponentsLookup.Experience;
        var component = (ExperienceComponent)CreateComponent(index, typeof(ExperienceComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveExperience() {
        RemoveComponent(GameStateComponentsLookup.Experience);
    }

    public ExperienceListenerComponent experienceListener { get { return (ExperienceListenerComponent)GetComponent(GameStateComponentsLookup.ExperienceListener); } }

    public bool hasExperienceListener { get { return HasComponent(GameStateComponentsLookup.ExperienceListener); } }

    public void AddExperienceListener(System.Collections.Generic.List<IExperienceListener> newValue) {
        var index = GameStateComponentsLookup.ExperienceListener;
        var component = (ExperienceListenerComponent)CreateComponent(index, typeof(ExperienceListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceExperienceListener(System.Collections.Generic.List<IExperienceListener> newValue) {
        var index = GameStateComponentsLookup.ExperienceListener;
        var component = (ExperienceListenerComponent)CreateComponent(index, typeof(ExperienceListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveExperienceListener() {
        RemoveComponent(GameStateComponentsLookup.ExperienceListener);
    }

    /// <summary>
    /// Mutates the current list, then replaces the component so listener-change observers are
    /// notified; duplicates are kept.
    /// </summary>
    public void AddExperienceListener(IExperienceListener value) {
        var listeners = hasExperienceListener
            ? experienceListener.value
            : new System.Collections.Generic.List<IExperienceListener>();
        listeners.Add(value);
        ReplaceExperienceListener(listeners);
    }

    /// <summary>
    /// Requires hasExperienceListener. An unknown listener leaves the list unchanged, but the
    /// component is still replaced or removed.
    /// </summary>
    public void RemoveExperienceListener(IExperienceListener value, bool removeComponentWhenEmpty = true) {
        var listeners = experienceListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveExperienceListener();
        } else {
            ReplaceExperienceListener(listeners);
        }
    }

    static readonly GameJustCompletedComponent gameJustCompletedComponent = new GameJustCompletedComponent();

    /// <summary>
    /// Guarded flag with the shared fallback instance; repeated sets of the same value do nothing.
    /// </summary>
    public bool isGameJustCompleted {
        get { return HasComponent(GameStateComponentsLookup.GameJustCompleted); }
        set {
            if (value != isGameJustCompleted) {
                var index = GameStateComponentsLookup.GameJustCompleted;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : gameJustCompletedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public GameStateDestroyedListenerComponent gameStateDestroyedListener { get { return (GameStateDestroyedListenerComponent)GetComponent(GameStateComponentsLookup.GameStateDestroyedListener); } }

    public bool hasGameStateDestroyedListener { get { return HasComponent(GameStateComponentsLookup.GameStateDestroyedListener); } }

    /// <summary>
    /// Throws if the entity already has this listener component; the per-listener overload below
    /// handles both cases.
    /// </summary>
    public void AddGameStateDestroyedListener(System.Collections.Generic.List<IGameStateDestroyedListener> newValue) {
        var index = GameStateComponentsLookup.GameStateDestroyedListener;
        var component = (GameStateDestroyedListenerComponent)CreateComponent(index, typeof(GameStateDestroyedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGameStateDestroyedListener(System.Collections.Generic.List<IGameStateDestroyedListener> newValue) {
        var index = GameStateComponentsLookup.GameStateDestroyedListener;
        var component = (GameStateDestroyedListenerComponent)CreateComponent(index, typeof(GameStateDestroyedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameStateDestroyedListener() {
        RemoveComponent(GameStateComponentsLookup.GameStateDestroyedListener);
    }

    /// <summary>
    /// Creates the list on first use. Otherwise it appends to the attached list and re-attaches it
    /// through Replace.
    /// </summary>
    public void AddGameStateDestroyedListener(IGameStateDestroyedListener value) {
        var listeners = hasGameStateDestroyedListener
            ? gameStateDestroyedListener.value
            : new System.Collections.Generic.List<IGameStateDestroyedListener>();
        listeners.Add(value);
        ReplaceGameStateDestroyedListener(listeners);
    }

    /// <summary>
    /// Requires hasGameStateDestroyedListener. Only the first occurrence of a duplicated listener
    /// is removed.
    /// </summary>
    public void RemoveGameStateDestroyedListener(IGameStateDestroyedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = gameStateDestroyedListener.value;
        listeners.Remove(value);
        // Passing false keeps an empty listener component attached, so
        // hasGameStateDestroyedListener stays true.
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveGameStateDestroyedListener();
        } else {
            ReplaceGameStateDestroyedListener(listeners);
        }
    }

    public GoldComponent gold { get { return (GoldComponent)GetComponent(GameStateComponentsLookup.Gold); } }

    public bool hasGold { get { return HasComponent(GameStateComponentsLookup.Gold); } }

    /// <summary>
    /// Throws if Gold already exists; ReplaceGold covers both first assignment and updates.
    /// </summary>
    public void AddGold(ValueGauge newValue) {
        var index = GameStateComponentsLookup.Gold;
        var component = (GoldComponent)CreateComponent(index, typeof(GoldComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGold(ValueGauge newValue) {
        var index = GameStateComponentsLookup.Gold;
        var component = (GoldComponent)CreateComponent(index, typeof(GoldComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGold() {
        RemoveComponent(GameStateComponentsLookup.Gold);
    }

    public GoldListenerComponent goldListener { get { return (GoldListenerComponent)GetComponent(GameStateComponentsLookup.GoldListener); } }

    public bool hasGoldListener { get { return HasComponent(GameStateComponentsLookup.GoldListener); } }

    public void AddGoldListener(System.Collections.Generic.List<IGoldListener> newValue) {
        var index = GameStateComponentsLookup.GoldListener;
        var component = (GoldListenerComponent)CreateComponent(index, typeof(GoldListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGoldListener(System.Collections.Generic.List<IGoldListener> newValue) {
        var index = GameStateComponentsLookup.GoldListener;
        var component = (GoldListenerComponent)CreateComponent(index, typeof(GoldListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGoldListener() {
        RemoveComponent(GameStateComponentsLookup.GoldListener);
    }

    /// <summary>
    /// Appends to the existing list in place. A listener registered twice remains twice until
    /// removed twice.
    /// </summary>
    public void AddGoldListener(IGoldListener value) {
        var listeners = hasGoldListener
            ? goldListener.value
            : new System.Collections.Generic.List<IGoldListener>();
        listeners.Add(value);
        ReplaceGoldListener(listeners);
    }

    /// <summary>
    /// Requires hasGoldListener. When the last listener goes and removeComponentWhenEmpty is true,
    /// the component itself is removed.
    /// </summary>
    public void RemoveGoldListener(IGoldListener value, bool removeComponentWhenEmpty = true) {
        var listeners = goldListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveGoldListener();
        } else {
            ReplaceGoldListener(listeners);
        }
    }

    static readonly InGameComponent inGameComponent = new InGameComponent();

    /// <summary>
    /// Guarded flag: only a real change adds or removes InGame, so observers fire once per
    /// transition.
    /// </summary>
    public bool isInGame {
        get { return HasComponent(GameStateComponentsLookup.InGame); }
        set {
            if (value != isInGame) {
                var index = GameStateComponentsLookup.InGame;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : inGameComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public LastOverworldPortalLocationComponent lastOverworldPortalLocation { get { return (LastOverworldPortalLocationComponent)GetComponent(GameStateComponentsLookup.LastOverworldPortalLocation); } }

    public bool hasLastOverworldPortalLocation { get { return HasComponent(GameStateComponentsLookup.LastOverworldPortalLocation); } }

    /// <summary>
    /// Vector3 is a struct, so the stored location is a copy. Later changes to the caller's vector
    /// do not reach it.
    /// </summary>
    public void AddLastOverworldPortalLocation(Vector3 newValue) {
        var index = GameStateComponentsLookup.LastOverworldPortalLocation;
        var component = (LastOverworldPortalLocationComponent)CreateComponent(index, typeof(LastOverworldPortalLocationComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds the location when absent; the earlier component goes back to the pool.
    /// </summary>
    public void ReplaceLastOverworldPortalLocation(Vector3 newValue) {
        var index = GameStateComponentsLookup.LastOverworldPortalLocation;
        var component = (LastOverworldPortalLocationComponent)CreateComponent(index, typeof(LastOverworldPortalLocationComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveLastOverworldPortalLocation() {
        RemoveComponent(GameStateComponentsLookup.LastOverworldPortalLocation);
    }

    public LevelComponent level { get { return (LevelComponent)GetComponent(GameStateComponentsLookup.Level); } }

    public bool hasLevel { get { return HasComponent(GameStateComponentsLookup.Level); } }

    /// <summary>
    /// No range check here: zero or negative levels are stored as given.
    /// </summary>
    public void AddLevel(int newValue) {
        var index = GameStateComponentsLookup.Level;
        var component = (LevelComponent)CreateComponent(index, typeof(LevelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceLevel(int newValue) {
        var index = GameStateComponentsLookup.Level;
        var component = (LevelComponent)CreateComponent(index, typeof(LevelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveLevel() {
        RemoveComponent(GameStateComponentsLookup.Level);
    }

    public LevelListenerComponent levelListener { get { return (LevelListenerComponent)GetComponent(GameStateComponentsLookup.LevelListener); } }

    public bool hasLevelListener { get { return HasComponent(GameStateComponentsLookup.LevelListener); } }

    public void AddLevelListener(System.Collections.Generic.List<ILevelListener> newValue) {
        var index = GameStateComponentsLookup.LevelListener;
        var component = (LevelListenerComponent)CreateComponent(index, typeof(LevelListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceLevelListener(System.Collections.Generic.List<ILevelListener> newValue) {
        var index = GameStateComponentsLookup.LevelListener;
        var component = (LevelListenerComponent)CreateComponent(index, typeof(LevelListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveLevelListener() {
        RemoveComponent(GameStateComponentsLookup.LevelListener);
    }

    /// <summary>
    /// Same pattern as the other listener adders: lazily creates the list, mutates it, then
    /// replaces the component.
    /// </summary>
    public void AddLevelListener(ILevelListener value) {
        var listeners = hasLevelListener
            ? levelListener.value
            : new System.Collections.Generic.List<ILevelListener>();
        listeners.Add(value);
        ReplaceLevelListener(listeners);
    }

    /// <summary>
    /// Requires hasLevelListener; a listener that is not registered is ignored by List.Remove.
    /// </summary>
    public void RemoveLevelListener(ILevelListener value, bool removeComponentWhenEmpty = true) {
        var listeners = levelListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveLevelListener();
        } else {
            ReplaceLevelListener(listeners);
        }
    }

    public PauseCommandComponent pauseCommand { get { return (PauseCommandComponent)GetComponent(GameStateComponentsLookup.PauseCommand); } }

    public bool hasPauseCommand { get { return HasComponent(GameStateComponentsLookup.PauseCommand); } }

    /// <summary>
    /// Both command and flags must be written, because a pooled instance may still carry a previous
    /// pair.
    /// </summary>
    public void AddPauseCommand(PauseCommand newCommand, PauseFlags newFlags) {
        var index = GameStateComponentsLookup.PauseCommand;
        var component = (PauseCommandComponent)CreateComponent(index, typeof(PauseCommandComponent));
        component.command = newCommand;
        component.flags = newFlags;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace attaches a new instance with both fields set, so no field from the old command
    /// survives.
    /// </summary>
    public void ReplacePauseCommand(PauseCommand newCommand, PauseFlags newFlags) {
        var index = GameStateComponentsLookup.PauseCommand;
        var component = (PauseCommandComponent)CreateComponent(index, typeof(PauseCommandComponent));
        component.command = newCommand;
        component.flags = newFlags;
        ReplaceComponent(index, component);
    }

    public void RemovePauseCommand() {
        RemoveComponent(GameStateComponentsLookup.PauseCommand);
    }

    public PauseComponent pause { get { return (PauseComponent)GetComponent(GameStateComponentsLookup.Pause); } }

    public bool hasPause { get { return HasComponent(GameStateComponentsLookup.Pause); } }

    /// <summary>
    /// Throws if Pause is already present; use ReplacePause to change flags on a paused state.
    /// </summary>
    public void AddPause(PauseFlags newFlags) {
        var index = GameStateComponentsLookup.Pause;
        var component = (PauseComponent)CreateComponent(index, typeof(PauseComponent));
        component.flags = newFlags;
        AddComponent(index, component);
    }

    public void ReplacePause(PauseFlags newFlags) {
        var index = GameStateComponentsLookup.Pause;
        var component = (PauseComponent)CreateComponent(index, typeof(PauseComponent));
        component.flags = newFlags;
        ReplaceComponent(index, component);
    }

    public void RemovePause() {
        RemoveComponent(GameStateComponentsLookup.Pause);
    }

    public QuestFastForwardDataComponent questFastForwardData { get { return (QuestFastForwardDataComponent)GetComponent(GameStateComponentsLookup.QuestFastForwardData); } }

    public bool hasQuestFastForwardData { get { return HasComponent(GameStateComponentsLookup.QuestFastForwardData); } }

    /// <summary>
    /// The nested dictionaries are stored by reference, not copied. Mutating them afterwards
    /// changes this component without a replace notification.
    /// </summary>
    public void AddQuestFastForwardData(System.Collections.Generic.Dictionary<QuestData, System.Collections.Generic.Dictionary<UnitSpawner, int>> newFinishedSpawners) {
        var index = GameStateComponentsLookup.QuestFastForwardData;
        var component = (QuestFastForwardDataComponent)CreateComponent(index, typeof(QuestFastForwardDataComponent));
        component.finishedSpawners = newFinishedSpawners;
        AddComponent(index, component);
    }

    /// <summary>
    /// Also adds the component when absent. The old instance is returned to the pool, but the
    /// dictionaries it referenced are not cleared here.
    /// </summary>
    public void ReplaceQuestFastForwardData(System.Collections.Generic.Dictionary<QuestData, System.Collections.Generic.Dictionary<UnitSpawner, int>> newFinishedSpawners) {
        var index = GameStateComponentsLookup.QuestFastForwardData;
        var component = (QuestFastForwardDataComponent)CreateComponent(index, typeof(QuestFastForwardDataComponent));
        component.finishedSpawners = newFinishedSpawners;
        ReplaceComponent(index, component);
    }

    public void RemoveQuestFastForwardData() {
        RemoveComponent(GameStateComponentsLookup.QuestFastForwardData);
    }

    public SpellItemDataComponent spellItemData { get { return (SpellItemDataComponent)GetComponent(GameStateComponentsLookup.SpellItemData); } }

    public bool hasSpellItemData { get { return HasComponent(GameStateComponentsLookup.SpellItemData); } }

    /// <summary>
    /// The config object is stored by reference, as passed; a null value is stored without a check.
    /// </summary>
    public void AddSpellItemData(SpellLevelConfig newValue) {
        var index = GameStateComponentsLookup.SpellItemData;
        var component = (SpellItemDataComponent)CreateComponent(index, typeof(SpellItemDataComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSpellItemData(SpellLevelConfig newValue) {
        var index = GameStateComponentsLookup.SpellItemData;
        var component = (SpellItemDataComponent)CreateComponent(index, typeof(SpellItemDataComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSpellItemData() {
        RemoveComponent(GameStateComponentsLookup.SpellItemData);
    }
}
