using Entitas;

public sealed partial class GameMatcher {
    /// <summary>
    /// Cache slot for the CutSceneFastForward matcher. It stays null until the getter first runs,
    /// and from then on holds one shared instance for the rest of the process.
    /// </summary>
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherCutSceneFastForward;
#endif

    /// <summary>
    /// Lazily built matcher for entities that have the CutSceneFastForward component. Every later
    /// read returns the same object, so systems and groups that ask for it repeatedly allocate
    /// nothing new.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CutSceneFastForward {
        get {
            // The null check is the only thing that decides whether to build. Once the field is
            // assigned it is never reset, so the matcher is built at most once per successful
            // first read.
            if (_matcherCutSceneFastForward == null) {
                // AllOf with a single index matches any entity that has this component, whatever
                // other components it carries. The cast to the concrete Matcher type is needed
                // because componentNames can only be set on the concrete class, not through
                // IMatcher.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CutSceneFastForward);
                // Attaching the lookup's name table lets the matcher print component names instead
                // of bare indices in its string form. The table must be the one for the same
                // context as the index, or the names shown will not match the components.
                matcher.componentNames = GameComponentsLookup.componentNames;
                // Assign only after the matcher is fully set up, so the cached instance always
                // carries its names.
                _matcherCutSceneFastForward = matcher;
            }

            // After the first read this is the same reference every time. Code that compares
            // matchers or keys groups by them can rely on getting one shared instance.
            return _matcherCutSceneFastForward;
        }
    }
}

public sealed partial class GameMatcher {
    /// <summary>
    /// Cache slot for the CutsceneOwner matcher. It is filled on first read and never cleared.
    /// </summary>
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherCutsceneOwner;
#endif

    /// <summary>
    /// Matches every entity that has the CutsceneOwner component. It follows the same build-once,
    /// return-shared pattern as the other matchers in this class.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CutsceneOwner {
        get {
            if (_matcherCutsceneOwner == null) {
                // The index must come from GameComponentsLookup so it lines up with the component
                // slots of GameEntity.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CutsceneOwner);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCutsceneOwner = matcher;
            }

            return _matcherCutsceneOwner;
        }
    }
}

public sealed partial class GameMatcher {
    /// <summary>
    /// Cache slot for the DashAttackCounter matcher. It is filled on first read and never cleared.
    /// </summary>
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherDashAttackCounter;
#endif

    /// <summary>
    /// Selects entities holding a DashAttackCounter component. This is a single-component filter;
    /// combine it with other matchers elsewhere to narrow the set.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> DashAttackCounter {
        get {
            if (_matcherDashAttackCounter == null) {
                // AllOf with one index means the presence of DashAttackCounter alone is enough for
                // a match.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.DashAttackCounter);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDashAttackCounter = matcher;
            }

            return _matcherDashAttackCounter;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherDashAttackUnlocked;
#endif

    /// <summary>
    /// Selects entities with DashAttackUnlocked. It is separate from DashAttackUnlockedCounter
    /// below, so the two components are matched independently.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> DashAttackUnlocked {
        get {
            if (_matcherDashAttackUnlocked == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.DashAttackUnlocked);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDashAttackUnlocked = matcher;
            }

            return _matcherDashAttackUnlocked;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherDashAttackUnlockedCounter;
#endif

    /// <summary>
    /// Selects entities with DashAttackUnlockedCounter. It does not require DashAttackUnlocked or
    /// DashAttackCounter to be present as well.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> DashAttackUnlockedCounter {
        get {
            if (_matcherDashAttackUnlockedCounter == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.DashAttackUnlockedCounter);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDashAttackUnlockedCounter = matcher;
            }

            return _matcherDashAttackUnlockedCounter;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherDeathEventProcessed;
#endif

    /// <summary>
    /// Selects entities carrying DeathEventProcessed. Each such entity matches on that component
    /// alone.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> DeathEventProcessed {
        get {
            if (_matcherDeathEventProcessed == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.DeathEventProcessed);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDeathEventProcessed = matcher;
            }

            return _matcherDeathEventProcessed;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherDespawnDelay;
#endif

    /// <summary>
    /// Selects entities that have a DespawnDelay component, whatever its value.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> DespawnDelay {
        get {
            if (_matcherDespawnDelay == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.DespawnDelay);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDespawnDelay = matcher;
            }

            return _matcherDespawnDelay;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherDestinationRelay;
#endif

    /// <summary>
    /// Selects entities with DestinationRelay. It is built on first read like every other matcher
    /// here.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> DestinationRelay {
        get {
            if (_matcherDestinationRelay == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.DestinationRelay);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDestinationRelay = matcher;
            }

            return _matcherDestinationRelay;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherDestroyed;
#endif

    /// <summary>
    /// Selects entities with the Destroyed component. Because the matcher tests presence only, an
    /// entity matches the moment the component is added.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Destroyed {
        get {
            if (_matcherDestroyed == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Destroyed);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDestroyed = matcher;
            }

            return _matcherDestroyed;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherDestructible;
#endif

    /// <summary>
    /// Selects entities with Destructible. It is a separate filter from DestructibleFX, so an
    /// entity with only one of the two matches only that one.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Destructible {
        get {
            if (_matcherDestructible == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Destructible);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDestructible = matcher;
            }

            return _matcherDestructible;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherDestructibleFX;
#endif

    /// <summary>
    /// Selects entities with DestructibleFX, independently of Destructible.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> DestructibleFX {
        get {
            if (_matcherDestructibleFX == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.DestructibleFX);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDestructibleFX = matcher;
            }

            return _matcherDestructibleFX;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherDialogueSpeaker;
#endif

    /// <summary>
    /// Selects entities with a DialogueSpeaker component.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> DialogueSpeaker {
        get {
            if (_matcherDialogueSpeaker == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.DialogueSpeaker);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDialogueSpeaker = matcher;
            }

            return _matcherDialogueSpeaker;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherDirection;
#endif

    /// <summary>
    /// Selects entities with a Direction component. It is separate from Facing and FreezeFacing
    /// further down.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Direction {
        get {
            if (_matcherDirection == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Direction);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDirection = matcher;
            }

            return _matcherDirection;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherDisableHitFlash;
#endif

    /// <summary>
    /// Selects entities with DisableHitFlash.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> DisableHitFlash {
        get {
            if (_matcherDisableHitFlash == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.DisableHitFlash);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDisableHitFlash = matcher;
            }

            return _matcherDisableHitFlash;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherDockRepairBeacon;
#endif

    /// <summary>
    /// Selects entities with DockRepairBeacon. It does not also require DockRepair.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> DockRepairBeacon {
        get {
            if (_matcherDockRepairBeacon == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.DockRepairBeacon);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDockRepairBeacon = matcher;
            }

            return _matcherDockRepairBeacon;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherDockRepair;
#endif

    /// <summary>
    /// Selects entities with DockRepair, independently of the beacon and occupants-updated
    /// components.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> DockRepair {
        get {
            if (_matcherDockRepair == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.DockRepair);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDockRepair = matcher;
            }

            return _matcherDockRepair;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherDockRepairOccupantsUpdatedEvent;
#endif

    /// <summary>
    /// Selects entities with DockRepairOccupantsUpdatedEvent.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> DockRepairOccupantsUpdatedEvent {
        get {
            if (_matcherDockRepairOccupantsUpdatedEvent == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.DockRepairOccupantsUpdatedEvent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDockRepairOccupantsUpdatedEvent = matcher;
            }

            return _matcherDockRepairOccupantsUpdatedEvent;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherEnemyAllegiance;
#endif

    /// <summary>
    /// Selects entities with EnemyAllegiance. This is a different component from Enemy, so the two
    /// matchers can return different sets.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> EnemyAllegiance {
        get {
            if (_matcherEnemyAllegiance == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.EnemyAllegiance);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherEnemyAllegiance = matcher;
            }

            return _matcherEnemyAllegiance;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherEnemy;
#endif

    /// <summary>
    /// Selects entities with the Enemy component only. It does not check EnemyAllegiance or
    /// EnemyShipBehaviour.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Enemy {
        get {
            if (_matcherEnemy == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Enemy);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherEnemy = matcher;
            }

            return _matcherEnemy;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherEnemyOwnedProxy;
#endif

    /// <summary>
    /// Selects entities with EnemyOwnedProxy.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> EnemyOwnedProxy {
        get {
            if (_matcherEnemyOwnedProxy == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.EnemyOwnedProxy);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherEnemyOwnedProxy = matcher;
            }

            return _matcherEnemyOwnedProxy;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherEnemyShipBehaviour;
#endif

    /// <summary>
    /// Selects entities with EnemyShipBehaviour.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> EnemyShipBehaviour {
        get {
            if (_matcherEnemyShipBehaviour == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.EnemyShipBehaviour);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherEnemyShipBehaviour = matcher;
            }

            return _matcherEnemyShipBehaviour;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherEquipItemCommand;
#endif

    /// <summary>
    /// Selects entities with EquipItemCommand.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> EquipItemCommand {
        get {
            if (_matcherEquipItemCommand == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.EquipItemCommand);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherEquipItemCommand = matcher;
            }

            return _matcherEquipItemCommand;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherEquipmentChangedEvent;
#endif

    /// <summary>
    /// Selects entities with EquipmentChangedEvent.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> EquipmentChangedEvent {
        get {
            if (_matcherEquipmentChangedEvent == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.EquipmentChangedEvent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherEquipmentChangedEvent = matcher;
            }

            return _matcherEquipmentChangedEvent;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherEquipment;
#endif

    /// <summary>
    /// Selects entities with Equipment. The several Equipment and Equipped components each get
    /// their own matcher, and none implies another.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Equipment {
        get {
            if (_matcherEquipment == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Equipment);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherEquipment = matcher;
            }

            return _matcherEquipment;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherEquipmentEffects;
#endif

    /// <summary>
    /// Selects entities with EquipmentEffects.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> EquipmentEffects {
        get {
            if (_matcherEquipmentEffects == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.EquipmentEffects);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherEquipmentEffects = matcher;
            }

            return _matcherEquipmentEffects;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherEquipmentItemData;
#endif

    /// <summary>
    /// Selects entities with EquipmentItemData.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> EquipmentItemData {
        get {
            if (_matcherEquipmentItemData == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.EquipmentItemData);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherEquipmentItemData = matcher;
            }

            return _matcherEquipmentItemData;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherEquipmentUpgradeShopInteractable;
#endif

    /// <summary>
    /// Selects entities with EquipmentUpgradeShopInteractable.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> EquipmentUpgradeShopInteractable {
        get {
            if (_matcherEquipmentUpgradeShopInteractable == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.EquipmentUpgradeShopInteractable);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherEquipmentUpgradeShopInteractable = matcher;
            }

            return _matcherEquipmentUpgradeShopInteractable;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherEquippedItems;
#endif

    /// <summary>
    /// Selects entities with EquippedItems.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> EquippedItems {
        get {
            if (_matcherEquippedItems == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.EquippedItems);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherEquippedItems = matcher;
            }

            return _matcherEquippedItems;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherEquippedPlayerShipSpells;
#endif

    /// <summary>
    /// Selects entities with EquippedPlayerShipSpells. It is distinct from EquippedSpells.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> EquippedPlayerShipSpells {
        get {
            if (_matcherEquippedPlayerShipSpells == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.EquippedPlayerShipSpells);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherEquippedPlayerShipSpells = matcher;
            }

            return _matcherEquippedPlayerShipSpells;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherEquippedShipBlueprints;
#endif

    /// <summary>
    /// Selects entities with EquippedShipBlueprints.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> EquippedShipBlueprints {
        get {
            if (_matcherEquippedShipBlueprints == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.EquippedShipBlueprints);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherEquippedShipBlueprints = matcher;
            }

            return _matcherEquippedShipBlueprints;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherEquippedSpells;
#endif

    /// <summary>
    /// Selects entities with EquippedSpells, independently of EquippedPlayerShipSpells.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> EquippedSpells {
        get {
            if (_matcherEquippedSpells == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.EquippedSpells);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherEquippedSpells = matcher;
            }

            return _matcherEquippedSpells;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherFacePlayerWhenFlee;
#endif

    /// <summary>
    /// Selects entities with FacePlayerWhenFlee. It does not require Fleeing.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> FacePlayerWhenFlee {
        get {
            if (_matcherFacePlayerWhenFlee == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.FacePlayerWhenFlee);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherFacePlayerWhenFlee = matcher;
            }

            return _matcherFacePlayerWhenFlee;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherFacing;
#endif

    /// <summary>
    /// Selects entities with Facing.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Facing {
        get {
            if (_matcherFacing == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Facing);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherFacing = matcher;
            }

            return _matcherFacing;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherFadeDuration;
#endif

    /// <summary>
    /// Selects entities with FadeDuration.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> FadeDuration {
        get {
            if (_matcherFadeDuration == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.FadeDuration);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherFadeDuration = matcher;
            }

            return _matcherFadeDuration;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherFinalPoint;
#endif

    /// <summary>
    /// Selects entities with FinalPoint.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> FinalPoint {
        get {
            if (_matcherFinalPoint == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.FinalPoint);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherFinalPoint = matcher;
            }

            return _matcherFinalPoint;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherFiringPoint;
#endif

    /// <summary>
    /// Selects entities with FiringPoint.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> FiringPoint {
        get {
            if (_matcherFiringPoint == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.FiringPoint);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherFiringPoint = matcher;
            }

            return _matcherFiringPoint;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherFleeing;
#endif

    /// <summary>
    /// Selects entities with Fleeing.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Fleeing {
        get {
            if (_matcherFleeing == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Fleeing);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherFleeing = matcher;
            }

            return _matcherFleeing;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherFleeingDistanceFromTarget;
#endif

    /// <summary>
    /// Selects entities with FleeingDistanceFromTarget, whether or not Fleeing is also present.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> FleeingDistanceFromTarget {
        get {
            if (_matcherFleeingDistanceFromTarget == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.FleeingDistanceFromTarget);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherFleeingDistanceFromTarget = matcher;
            }

            return _matcherFleeingDistanceFromTarget;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherFloatBlocked;
#endif

    /// <summary>
    /// Selects entities with FloatBlocked.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> FloatBlocked {
        get {
            if (_matcherFloatBlocked == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.FloatBlocked);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherFloatBlocked = matcher;
            }

            return _matcherFloatBlocked;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherFloatTransitionEvent;
#endif

    /// <summary>
    /// Selects entities with FloatTransitionEvent.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> FloatTransitionEvent {
        get {
            if (_matcherFloatTransitionEvent == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.FloatTransitionEvent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherFloatTransitionEvent = matcher;
            }

            return _matcherFloatTransitionEvent;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherFlyingTrait;
#endif

    /// <summary>
    /// Selects entities with FlyingTrait.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> FlyingTrait {
        get {
            if (_matcherFlyingTrait == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.FlyingTrait);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherFlyingTrait = matcher;
            }

            return _matcherFlyingTrait;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherFoam;
#endif

    /// <summary>
    /// Selects entities with Foam.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Foam {
        get {
            if (_matcherFoam == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Foam);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherFoam = matcher;
            }

            return _matcherFoam;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherFollowing;
#endif

    /// <summary>
    /// Selects entities with Following.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Following {
        get {
            if (_matcherFollowing == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Following);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherFollowing = matcher;
            }

            return _matcherFollowing;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherFreezeFacing;
#endif

    /// <summary>
    /// Selects entities with FreezeFacing. Facing is matched separately.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> FreezeFacing {
        get {
            if (_matcherFreezeFacing == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.FreezeFacing);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherFreezeFacing = matcher;
            }

            return _matcherFreezeFacing;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherFSMInteractable;
#endif

    /// <summary>
    /// Selects entities with FSMInteractable.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> FSMInteractable {
        get {
            if (_matcherFSMInteractable == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.FSMInteractable);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherFSMInteractable = matcher;
            }

            return _matcherFSMInteractable;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherGameDestroyedListener;
#endif

    /// <summary>
    /// Selects entities with GameDestroyedListener. It matches on the listener component, not on
    /// Destroyed itself.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> GameDestroyedListener {
        get {
            if (_matcherGameDestroyedListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.GameDestroyedListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherGameDestroyedListener = matcher;
            }

            return _matcherGameDestroyedListener;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherGameDifficulty;
#endif

    /// <summary>
    /// Selects entities with GameDifficulty. The damage and heath modifier components have their
    /// own matchers.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> GameDifficulty {
        get {
            if (_matcherGameDifficulty == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.GameDifficulty);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherGameDifficulty = matcher;
            }

            return _matcherGameDifficulty;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherGameDifficultyDamageModifier;
#endif

    /// <summary>
    /// Selects entities with GameDifficultyDamageModifier.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> GameDifficultyDamageModifier {
        get {
            if (_matcherGameDifficultyDamageModifier == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.GameDifficultyDamageModifier);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherGameDifficultyDamageModifier = matcher;
            }

            return _matcherGameDifficultyDamageModifier;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherGameDifficultyHeathModifier;
#endif

    /// <summary>
    /// Selects entities with GameDifficultyHeathModifier. The spelling follows the component index
    /// name in GameComponentsLookup and must stay in step with it.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> GameDifficultyHeathModifier {
        get {
            if (_matcherGameDifficultyHeathModifier == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.GameDifficultyHeathModifier);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherGameDifficultyHeathModifier = matcher;
            }

            return _matcherGameDifficultyHeathModifier;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherGameEntityId;
#endif

    /// <summary>
    /// Selects entities with GameEntityId.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> GameEntityId {
        get {
            if (_matcherGameEntityId == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.GameEntityId);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherGameEntityId = matcher;
            }

            return _matcherGameEntityId;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherGameOverEvent;
#endif

    /// <summary>
    /// Selects entities with GameOverEvent.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> GameOverEvent {
        get {
            if (_matcherGameOverEvent == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.GameOverEvent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherGameOverEvent = matcher;
            }

            return _matcherGameOverEvent;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherGameOverNoSaveOverride;
#endif

    /// <summary>
    /// Selects entities with GameOverNoSaveOverride.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> GameOverNoSaveOverride {
        get {
            if (_matcherGameOverNoSaveOverride == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.GameOverNoSaveOverride);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherGameOverNoSaveOverride = matcher;
            }

            return _matcherGameOverNoSaveOverride;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherGlobalInteractBlocked;
#endif

    /// <summary>
    /// Selects entities with GlobalInteractBlocked.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> GlobalInteractBlocked {
        get {
            if (_matcherGlobalInteractBlocked == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.GlobalInteractBlocked);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherGlobalInteractBlocked = matcher;
            }

            return _matcherGlobalInteractBlocked;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherGraphicObjContainer;
#endif

    /// <summary>
    /// Selects entities with GraphicObjContainer.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> GraphicObjContainer {
        get {
            if (_matcherGraphicObjContainer == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.GraphicObjContainer);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherGraphicObjContainer = matcher;
            }

            return _matcherGraphicObjContainer;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherGunAmmo;
#endif

    /// <summary>
    /// Selects entities with GunAmmo.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> GunAmmo {
        get {
            if (_matcherGunAmmo == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.GunAmmo);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherGunAmmo = matcher;
            }

            return _matcherGunAmmo;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherGunReload;
#endif

    /// <summary>
    /// Selects entities with GunReload. The progress, listener and timer components below are
    /// matched separately, so none of them is implied by this one.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> GunReload {
        get {
            if (_matcherGunReload == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.GunReload);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherGunReload = matcher;
            }

            return _matcherGunReload;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherGunReloadProgress;
#endif

    /// <summary>
    /// Selects entities with GunReloadProgress.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> GunReloadProgress {
        get {
            if (_matcherGunReloadProgress == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.GunReloadProgress);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherGunReloadProgress = matcher;
            }

            return _matcherGunReloadProgress;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherGunReloadProgressListener;
#endif

    /// <summary>
    /// Selects entities with GunReloadProgressListener. It matches on the listener component, not
    /// on GunReloadProgress.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> GunReloadProgressListener {
        get {
            if (_matcherGunReloadProgressListener == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.GunReloadProgressListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherGunReloadProgressListener = matcher;
            }

            return _matcherGunReloadProgressListener;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherGunReloadTimer;
#endif

    /// <summary>
    /// Selects entities with GunReloadTimer.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> GunReloadTimer {
        get {
            if (_matcherGunReloadTimer == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.GunReloadTimer);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherGunReloadTimer = matcher;
            }

            return _matcherGunReloadTimer;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherHealCompletedEvent;
#endif

    /// <summary>
    /// Selects entities with HealCompletedEvent.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> HealCompletedEvent {
        get {
            if (_matcherHealCompletedEvent == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.HealCompletedEvent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherHealCompletedEvent = matcher;
            }

            return _matcherHealCompletedEvent;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherHealer;
#endif

    /// <summary>
    /// Selects entities with Healer.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Healer {
        get {
            if (_matcherHealer == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Healer);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherHealer = matcher;
            }

            return _matcherHealer;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherHealStartedEvent;
#endif

    /// <summary>
    /// Selects entities with HealStartedEvent.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> HealStartedEvent {
        get {
            if (_matcherHealStartedEvent == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.HealStartedEvent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherHealStartedEvent = matcher;
            }

            return _matcherHealStartedEvent;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherHealth;
#endif

    /// <summary>
    /// Selects entities with Health. HealthStat and HealthRegenTickCounter are distinct components
    /// with their own matchers.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Health {
        get {
            if (_matcherHealth == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Health);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherHealth = matcher;
            }

            return _matcherHealth;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherHealthRegenTickCounter;
#endif

    /// <summary>
    /// Selects entities with HealthRegenTickCounter.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> HealthRegenTickCounter {
        get {
            if (_matcherHealthRegenTickCounter == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.HealthRegenTickCounter);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherHealthRegenTickCounter = matcher;
            }

            return _matcherHealthRegenTickCounter;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherHealthStat;
#endif

    /// <summary>
    /// Selects entities with HealthStat.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> HealthStat {
        get {
            if (_matcherHealthStat == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.HealthStat);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherHealthStat = matcher;
            }

            return _matcherHealthStat;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherHitStop;
#endif

    /// <summary>
    /// Selects entities with HitStop. HitStopEvent is matched separately.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> HitStop {
        get {
            if (_matcherHitStop == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.HitStop);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherHitStop = matcher;
            }

            return _matcherHitStop;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherHitStopEvent;
#endif

    /// <summary>
    /// Selects entities with HitStopEvent.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> HitStopEvent {
        get {
            if (_matcherHitStopEvent == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.HitStopEvent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherHitStopEvent = matcher;
            }

            return _matcherHitStopEvent;
        }
    }
}

public sealed partial class GameMatcher {
#if false // repeat: GameMatcher.cs declares this cache field
    static Entitas.IMatcher<GameEntity> _matcherHitTarget;
#endif

    /// <summary>
    /// Selects entities with HitTarget. As with every matcher here, the instance is built on first
    /// read and the same reference is returned afterwards.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> HitTarget {
        get {
            if (_matcherHitTarget == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.HitTarget);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherHitTarget = matcher;
            }

            return _matcherHitTarget;
        }
    }
}
