/*
 * Supplies cached single-component filters for Game entities, plus wrappers for building combined
 * filters. On first read, each property asks Entitas for an all-of matcher over one index from
 * GameComponentsLookup. It then attaches the shared component-name table, stores the matcher in a
 * static field and returns that same object on every later read. Systems and groups use these
 * filters to select entities that carry a given component. The four wrappers at the end pass
 * indices or existing matchers straight to the library for all-of or any-of filters and cache
 * nothing. No call order is required, because any property builds its own filter the first time it
 * is read.
 */
using Entitas.CodeGeneration.Attributes;
using UnityEngine;
using Entitas;

public sealed partial class GameMatcher
{
    /// <summary>
    /// Built on first read and cached in the static field, so every later call returns the same
    /// instance. All the filters below follow the same pattern.
    /// </summary>
    public static IMatcher<GameEntity> SpawnTextEvent
    {
        get
        {
            // A null field means the filter has not been built yet; nothing in these getters ever
            // resets it, so after the first read the same matcher is returned for the rest of the
            // run.
            if (_matcherSpawnTextEvent == null)
            {
                // AllOf over a single index accepts any entity that carries the SpawnTextEvent
                // component, whatever other components it also has; the result is cast to the
                // concrete Matcher class because componentNames belongs to that class rather than
                // to the IAllOfMatcher interface it is returned as.
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.SpawnTextEvent);
                // Attaching the lookup's name table lets the matcher describe itself with
                // component names instead of bare integer indices, which is what shows up when it
                // is printed or reported in an Entitas error; every matcher in this class is given
                // the same array object.
                matcher.componentNames = GameComponentsLookup.componentNames;
                // The names are set before the matcher is stored, so within one thread the cached
                // field never holds a matcher that lacks them.
                _matcherSpawnTextEvent = matcher;
            }

            // Every read after the first is just this null check and a field load, so systems can
            // query the property each frame without allocating.
            return _matcherSpawnTextEvent;
        }
    }

    /// <summary>
    /// Slot 340.
    /// </summary>
    public static IMatcher<GameEntity> SpecialAudioPlay
    {
        get
        {
            if (_matcherSpecialAudioPlay == null)
            {
                // Each property builds from its own constant in GameComponentsLookup and stores
                // into its own static field, so the SpecialAudioPlay filter and the SpawnTextEvent
                // filter are distinct objects that never overwrite each other.
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.SpecialAudioPlay);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSpecialAudioPlay = matcher;
            }

            return _matcherSpecialAudioPlay;
        }
    }

    /// <summary>
    /// A group built from this filter gains an entity when SpeedTween is added to it and drops the
    /// entity when the component is removed or the entity is destroyed.
    /// </summary>
    public static IMatcher<GameEntity> SpeedTween
    {
        get
        {
            if (_matcherSpeedTween == null)
            {
                // Because the index is read from GameComponentsLookup, a change to the component
                // numbering changes only the constant, not this code; the filter always targets
                // whatever index the lookup assigns to SpeedTween.
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.SpeedTween);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSpeedTween = matcher;
            }

            return _matcherSpeedTween;
        }
    }

    public static IMatcher<GameEntity> SpellCastBlocked
    {
        get
        {
            if (_matcherSpellCastBlocked == null)
            {
                // Swapping AllOf for AnyOf would make no difference with a single index, since an
                // entity that has the one listed component satisfies both rules; the difference
                // appears only when several indices are combined.
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.SpellCastBlocked);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSpellCastBlocked = matcher;
            }

            return _matcherSpellCastBlocked;
        }
    }

    /// <summary>
    /// The matcher handed out is shared by every caller, so code that casts it back to Matcher and
    /// changes its fields alters the filter for all systems that use SpellCommand.
    /// </summary>
    public static IMatcher<GameEntity> SpellCommand
    {
        get
        {
            if (_matcherSpellCommand == null)
            {
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.SpellCommand);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSpellCommand = matcher;
            }

            return _matcherSpellCommand;
        }
    }

    public static IMatcher<GameEntity> SpellConfig
    {
        get
        {
            if (_matcherSpellConfig == null)
            {
                // To require both configuration components, pass two of these properties to AllOf
                // at the bottom of this class: AllOf(SpellConfig, SpellLevelConfig) accepts an
                // entity holding both, while an entity holding only SpellConfig is rejected.
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.SpellConfig);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSpellConfig = matcher;
            }

            return _matcherSpellConfig;
        }
    }

    public static IMatcher<GameEntity> SpellLevelConfig
    {
        get
        {
            if (_matcherSpellLevelConfig == null)
            {
                // SpellLevelConfig alone selects entities with that component even if SpellConfig
                // is absent; the two filters are independent and neither implies the other.
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.SpellLevelConfig);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSpellLevelConfig = matcher;
            }

            return _matcherSpellLevelConfig;
        }
    }

    public static IMatcher<GameEntity> SpellReference
    {
        get
        {
            if (_matcherSpellReference == null)
            {
                // The cast on this line relies on Matcher<GameEntity>.AllOf returning the
                // library's concrete Matcher class, as it does in Entitas; every getter here
                // relies on the same thing.
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.SpellReference);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSpellReference = matcher;
            }

            return _matcherSpellReference;
        }
    }

    public static IMatcher<GameEntity> SpellTracker
    {
        get
        {
            // Building happens when code first asks for SpellTracker, not when the class loads, so
            // a filter that no caller reads is never created.
            if (_matcherSpellTracker == null)
            {
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.SpellTracker);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSpellTracker = matcher;
            }

            return _matcherSpellTracker;
        }
    }

    public static IMatcher<GameEntity> Spirit
    {
        get
        {
            if (_matcherSpirit == null)
            {
                // An entity that gains Spirit after a group has been created from this filter is
                // still picked up, because Entitas groups follow component changes rather than
                // taking a one-time snapshot.
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.Spirit);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSpirit = matcher;
            }

            return _matcherSpirit;
        }
    }

    public static IMatcher<GameEntity> Sprinting
    {
        get
        {
            if (_matcherSprinting == null)
            {
                // Components such as Sprinting are matched the same way whether or not they carry
                // data: only the presence of the index matters, never the values the component
                // holds.
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.Sprinting);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSprinting = matcher;
            }

            return _matcherSprinting;
        }
    }

    /// <summary>
    /// StarGuide and StarGuideManager are separate indices, so this filter does not match entities
    /// that carry only the manager component.
    /// </summary>
    public static IMatcher<GameEntity> StarGuide
    {
        get
        {
            if (_matcherStarGuide == null)
            {
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.StarGuide);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherStarGuide = matcher;
            }

            return _matcherStarGuide;
        }
    }

    public static IMatcher<GameEntity> StarGuideManager
    {
        get
        {
            if (_matcherStarGuideManager == null)
            {
                // Entities that carry both StarGuide and StarGuideManager satisfy both this filter
                // and the StarGuide one, so two systems using one each would both see the same
                // entity.
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.StarGuideManager);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherStarGuideManager = matcher;
            }

            return _matcherStarGuideManager;
        }
    }

    public static IMatcher<GameEntity> StopAddPlayerEvent
    {
        get
        {
            if (_matcherStopAddPlayerEvent == null)
            {
                // The filter selects entities only while the event component is attached; once the
                // component is removed, the entity no longer matches and leaves any group built
                // from this matcher.
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.StopAddPlayerEvent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherStopAddPlayerEvent = matcher;
            }

            return _matcherStopAddPlayerEvent;
        }
    }

    public static IMatcher<GameEntity> StrafeLane
    {
        get
        {
            if (_matcherStrafeLane == null)
            {
                // Equality between matchers in Entitas compares their component indices, so a
                // separately built AllOf over the same index would select the same entities as
                // this cached one; caching saves allocation, not correctness.
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.StrafeLane);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherStrafeLane = matcher;
            }

            return _matcherStrafeLane;
        }
    }

    public static IMatcher<GameEntity> StrafeMovement
    {
        get
        {
            if (_matcherStrafeMovement == null)
            {
                // Matcher<GameEntity>.AllOf takes params int[], so the single constant here
                // becomes a one-element index array inside the matcher.
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.StrafeMovement);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherStrafeMovement = matcher;
            }

            return _matcherStrafeMovement;
        }
    }

    public static IMatcher<GameEntity> StrengthStat
    {
        get
        {
            if (_matcherStrengthStat == null)
            {
                // The componentNames table is indexed by component index, so the name reported for
                // this matcher is the entry at GameComponentsLookup.StrengthStat.
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.StrengthStat);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherStrengthStat = matcher;
            }

            return _matcherStrengthStat;
        }
    }

    /// <summary>
    /// Slot 356.
    /// </summary>
    public static IMatcher<GameEntity> SwapWeaponBlocked
    {
        get
        {
            if (_matcherSwapWeaponBlocked == null)
            {
                // AllOf(SwapWeaponCommand, SwapWeaponBlocked) from the helpers below accepts
                // entities carrying both components; to find entities with the command but without
                // this component instead, chain NoneOf on the returned IAllOfMatcher.
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.SwapWeaponBlocked);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSwapWeaponBlocked = matcher;
            }

            return _matcherSwapWeaponBlocked;
        }
    }

    public static IMatcher<GameEntity> SwapWeaponCommand
    {
        get
        {
            if (_matcherSwapWeaponCommand == null)
            {
                // Because the property is typed as IMatcher, callers see only the matching
                // contract; the concrete type and its names table are reachable only through a
                // cast like the one this getter performs.
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.SwapWeaponCommand);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSwapWeaponCommand = matcher;
            }

            return _matcherSwapWeaponCommand;
        }
    }

    public static IMatcher<GameEntity> TakeDamageEvent
    {
        get
        {
            if (_matcherTakeDamageEvent == null)
            {
                // Reading TakeDamageEvent from several systems in the same frame returns one
                // object, so a reference comparison between the results is true after the first
                // build.
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.TakeDamageEvent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTakeDamageEvent = matcher;
            }

            return _matcherTakeDamageEvent;
        }
    }

    public static IMatcher<GameEntity> Target
    {
        get
        {
            if (_matcherTarget == null)
            {
                // Target, TargetPosition and TargetTransform are unrelated indices;
                // AnyOf(TargetPosition, TargetTransform) from the helpers below accepts an entity
                // with either one, for example one holding only TargetTransform, which an AllOf
                // over both would reject.
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.Target);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTarget = matcher;
            }

            return _matcherTarget;
        }
    }

    public static IMatcher<GameEntity> TargetGroup
    {
        get
        {
            if (_matcherTargetGroup == null)
            {
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.TargetGroup);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTargetGroup = matcher;
            }

            return _matcherTargetGroup;
        }
    }

    public static IMatcher<GameEntity> TargetList
    {
        get
        {
            if (_matcherTargetList == null)
            {
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.TargetList);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTargetList = matcher;
            }

            return _matcherTargetList;
        }
    }

    public static IMatcher<GameEntity> TargetPosition
    {
        get
        {
            if (_matcherTargetPosition == null)
            {
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.TargetPosition);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTargetPosition = matcher;
            }

            return _matcherTargetPosition;
        }
    }

    public static IMatcher<GameEntity> TargetTransform
    {
        get
        {
            if (_matcherTargetTransform == null)
            {
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.TargetTransform);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTargetTransform = matcher;
            }

            return _matcherTargetTransform;
        }
    }

    public static IMatcher<GameEntity> TeleportCallback
    {
        get
        {
            if (_matcherTeleportCallback == null)
            {
                // A matcher holds no reference to any context, so this one cached instance can be
                // used to build groups in any Game context that uses the same component indices.
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.TeleportCallback);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTeleportCallback = matcher;
            }

            return _matcherTeleportCallback;
        }
    }

    public static IMatcher<GameEntity> TerrainExploredCellsTable
    {
        get
        {
            if (_matcherTerrainExploredCellsTable == null)
            {
                // Matching looks only at whether the component index is set on the entity, so the
                // contents of the component, however large, cost nothing to check.
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.TerrainExploredCellsTable);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTerrainExploredCellsTable = matcher;
            }

            return _matcherTerrainExploredCellsTable;
        }
    }

    public static IMatcher<GameEntity> Tilt
    {
        get
        {
            if (_matcherTilt == null)
            {
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.Tilt);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTilt = matcher;
            }

            return _matcherTilt;
        }
    }

    public static IMatcher<GameEntity> TiltSpeed
    {
        get
        {
            if (_matcherTiltSpeed == null)
            {
                // Tilt and TiltSpeed are matched independently; an entity with TiltSpeed but no
                // Tilt is accepted by this filter and rejected by the Tilt one.
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.TiltSpeed);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTiltSpeed = matcher;
            }

            return _matcherTiltSpeed;
        }
    }

    public static IMatcher<GameEntity> TimedBuff
    {
        get
        {
            if (_matcherTimedBuff == null)
            {
                // If the component is removed and added again, the entity leaves and then
                // re-enters any group built from this filter; the filter object itself is
                // untouched.
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.TimedBuff);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTimedBuff = matcher;
            }

            return _matcherTimedBuff;
        }
    }

    public static IMatcher<GameEntity> TimerCallback
    {
        get
        {
            if (_matcherTimerCallback == null)
            {
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.TimerCallback);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTimerCallback = matcher;
            }

            return _matcherTimerCallback;
        }
    }

    public static IMatcher<GameEntity> Timer
    {
        get
        {
            if (_matcherTimer == null)
            {
                // Timer comes after TimerCallback here, but each getter is self-contained, so the
                // order of the properties has no effect on which index either one uses.
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.Timer);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTimer = matcher;
            }

            return _matcherTimer;
        }
    }

    public static IMatcher<GameEntity> Tint
    {
        get
        {
            if (_matcherTint == null)
            {
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.Tint);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTint = matcher;
            }

            return _matcherTint;
        }
    }

    public static IMatcher<GameEntity> TrailRenderer
    {
        get
        {
            if (_matcherTrailRenderer == null)
            {
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.TrailRenderer);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTrailRenderer = matcher;
            }

            return _matcherTrailRenderer;
        }
    }

    public static IMatcher<GameEntity> Transform
    {
        get
        {
            if (_matcherTransform == null)
            {
                // This property selects by the Game context's Transform component index; it is an
                // Entitas filter, not a Unity Transform, even though UnityEngine is imported.
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.Transform);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTransform = matcher;
            }

            return _matcherTransform;
        }
    }

    public static IMatcher<GameEntity> Transitioning
    {
        get
        {
            if (_matcherTransitioning == null)
            {
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.Transitioning);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTransitioning = matcher;
            }

            return _matcherTransitioning;
        }
    }

    public static IMatcher<GameEntity> Trap
    {
        get
        {
            if (_matcherTrap == null)
            {
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.Trap);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTrap = matcher;
            }

            return _matcherTrap;
        }
    }

    public static IMatcher<GameEntity> TriggerableInteractable
    {
        get
        {
            if (_matcherTriggerableInteractable == null)
            {
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.TriggerableInteractable);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTriggerableInteractable = matcher;
            }

            return _matcherTriggerableInteractable;
        }
    }

    public static IMatcher<GameEntity> TriggerableInteractableType
    {
        get
        {
            if (_matcherTriggerableInteractableType == null)
            {
                // TriggerableInteractableType has its own index; an entity needs that component
                // itself to match, and having TriggerableInteractable is not enough.
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.TriggerableInteractableType);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTriggerableInteractableType = matcher;
            }

            return _matcherTriggerableInteractableType;
        }
    }

    public static IMatcher<GameEntity> TriggerHashSet
    {
        get
        {
            if (_matcherTriggerHashSet == null)
            {
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.TriggerHashSet);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTriggerHashSet = matcher;
            }

            return _matcherTriggerHashSet;
        }
    }

    public static IMatcher<GameEntity> TurnSpeed
    {
        get
        {
            if (_matcherTurnSpeed == null)
            {
                // Each getter repeats the same steps of building, naming and storing rather than
                // sharing a helper, so a change to how filters are built has to be made in every
                // property.
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.TurnSpeed);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTurnSpeed = matcher;
            }

            return _matcherTurnSpeed;
        }
    }

    public static IMatcher<GameEntity> UndamageableUnit
    {
        get
        {
            if (_matcherUndamageableUnit == null)
            {
                // To exclude such entities from another filter, chain NoneOf with this component's
                // index on an IAllOfMatcher; for example
                // AllOf(TakeDamageEvent).NoneOf(GameComponentsLookup.UndamageableUnit) accepts
                // entities with TakeDamageEvent and rejects any that also carry UndamageableUnit.
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.UndamageableUnit);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherUndamageableUnit = matcher;
            }

            return _matcherUndamageableUnit;
        }
    }

    public static IMatcher<GameEntity> UnequipItemCommand
    {
        get
        {
            if (_matcherUnequipItemCommand == null)
            {
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.UnequipItemCommand);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherUnequipItemCommand = matcher;
            }

            return _matcherUnequipItemCommand;
        }
    }

    public static IMatcher<GameEntity> UnitConfig
    {
        get
        {
            if (_matcherUnitConfig == null)
            {
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.UnitConfig);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherUnitConfig = matcher;
            }

            return _matcherUnitConfig;
        }
    }

    public static IMatcher<GameEntity> UnitLevel
    {
        get
        {
            if (_matcherUnitLevel == null)
            {
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.UnitLevel);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherUnitLevel = matcher;
            }

            return _matcherUnitLevel;
        }
    }

    public static IMatcher<GameEntity> UnlockedEquipmentList
    {
        get
        {
            if (_matcherUnlockedEquipmentList == null)
            {
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.UnlockedEquipmentList);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherUnlockedEquipmentList = matcher;
            }

            return _matcherUnlockedEquipmentList;
        }
    }

    public static IMatcher<GameEntity> UnlockedShipBlueprints
    {
        get
        {
            if (_matcherUnlockedShipBlueprints == null)
            {
                // AnyOf(UnlockedShipBlueprints, UnlockedShipSpellTable, UnlockedSpellTable) built
                // with the helpers below accepts an entity that carries at least one of the three,
                // such as one with only UnlockedSpellTable.
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.UnlockedShipBlueprints);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherUnlockedShipBlueprints = matcher;
            }

            return _matcherUnlockedShipBlueprints;
        }
    }

    public static IMatcher<GameEntity> UnlockedShipSpellTable
    {
        get
        {
            if (_matcherUnlockedShipSpellTable == null)
            {
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.UnlockedShipSpellTable);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherUnlockedShipSpellTable = matcher;
            }

            return _matcherUnlockedShipSpellTable;
        }
    }

    public static IMatcher<GameEntity> UnlockedSpellTable
    {
        get
        {
            if (_matcherUnlockedSpellTable == null)
            {
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.UnlockedSpellTable);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherUnlockedSpellTable = matcher;
            }

            return _matcherUnlockedSpellTable;
        }
    }

    public static IMatcher<GameEntity> UpdatedGunAmmo
    {
        get
        {
            if (_matcherUpdatedGunAmmo == null)
            {
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.UpdatedGunAmmo);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherUpdatedGunAmmo = matcher;
            }

            return _matcherUpdatedGunAmmo;
        }
    }

    public static IMatcher<GameEntity> UpdatedGunAmmoListener
    {
        get
        {
            if (_matcherUpdatedGunAmmoListener == null)
            {
                // The listener component is its own index, so this filter finds entities that
                // carry UpdatedGunAmmoListener, which need not be the entities that carry
                // UpdatedGunAmmo.
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.UpdatedGunAmmoListener);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherUpdatedGunAmmoListener = matcher;
            }

            return _matcherUpdatedGunAmmoListener;
        }
    }

    public static IMatcher<GameEntity> VelocityBuffer
    {
        get
        {
            if (_matcherVelocityBuffer == null)
            {
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.VelocityBuffer);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherVelocityBuffer = matcher;
            }

            return _matcherVelocityBuffer;
        }
    }

    public static IMatcher<GameEntity> VFXFollowParent
    {
        get
        {
            if (_matcherVFXFollowParent == null)
            {
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.VFXFollowParent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherVFXFollowParent = matcher;
            }

            return _matcherVFXFollowParent;
        }
    }

    public static IMatcher<GameEntity> VFXSpawnpoint
    {
        get
        {
            if (_matcherVFXSpawnpoint == null)
            {
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.VFXSpawnpoint);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherVFXSpawnpoint = matcher;
            }

            return _matcherVFXSpawnpoint;
        }
    }

    public static IMatcher<GameEntity> WallColliders
    {
        get
        {
            if (_matcherWallColliders == null)
            {
                // The name attached here serves only for description; filtering for WallColliders
                // works the same way even if componentNames were never set.
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.WallColliders);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherWallColliders = matcher;
            }

            return _matcherWallColliders;
        }
    }

    public static IMatcher<GameEntity> WaterRipplesParticles
    {
        get
        {
            if (_matcherWaterRipplesParticles == null)
            {
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.WaterRipplesParticles);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherWaterRipplesParticles = matcher;
            }

            return _matcherWaterRipplesParticles;
        }
    }

    public static IMatcher<GameEntity> WaterTrait
    {
        get
        {
            if (_matcherWaterTrait == null)
            {
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.WaterTrait);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherWaterTrait = matcher;
            }

            return _matcherWaterTrait;
        }
    }

    public static IMatcher<GameEntity> Waypoint
    {
        get
        {
            if (_matcherWaypoint == null)
            {
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.Waypoint);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherWaypoint = matcher;
            }

            return _matcherWaypoint;
        }
    }

    public static IMatcher<GameEntity> WorldUIButtonAnchorPosOffset
    {
        get
        {
            if (_matcherWorldUIButtonAnchorPosOffset == null)
            {
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.WorldUIButtonAnchorPosOffset);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherWorldUIButtonAnchorPosOffset = matcher;
            }

            return _matcherWorldUIButtonAnchorPosOffset;
        }
    }

    public static IMatcher<GameEntity> WorldUIButtonAttachFlipSprite
    {
        get
        {
            if (_matcherWorldUIButtonAttachFlipSprite == null)
            {
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.WorldUIButtonAttachFlipSprite);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherWorldUIButtonAttachFlipSprite = matcher;
            }

            return _matcherWorldUIButtonAttachFlipSprite;
        }
    }

    public static IMatcher<GameEntity> WorldUIButtonAttachParent
    {
        get
        {
            if (_matcherWorldUIButtonAttachParent == null)
            {
                // The three WorldUIButton components share a prefix but nothing else here; a
                // filter for one of them ignores the other two.
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.WorldUIButtonAttachParent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherWorldUIButtonAttachParent = matcher;
            }

            return _matcherWorldUIButtonAttachParent;
        }
    }

    public static IMatcher<GameEntity> XAxisOnly
    {
        get
        {
            if (_matcherXAxisOnly == null)
            {
                // As with the others, this property can be read before any Game context exists,
                // since building a matcher needs only the index and the names table.
                Matcher<GameEntity> matcher = (Matcher<GameEntity>)Matcher<GameEntity>.AllOf(GameComponentsLookup.XAxisOnly);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherXAxisOnly = matcher;
            }

            return _matcherXAxisOnly;
        }
    }

    /// <summary>
    /// Builds a new, uncached all-of filter from raw component indices; the order of indices does
    /// not matter, so AllOf(a, b) and AllOf(b, a) accept the same entities, and the returned
    /// IAllOfMatcher still allows chaining AnyOf or NoneOf.
    /// </summary>
    public static IAllOfMatcher<GameEntity> AllOf(params int[] indices) => Matcher<GameEntity>.AllOf(indices);

    /// <summary>
    /// Combines existing matchers into one all-of filter over their indices; the single-index
    /// properties above fit as arguments, so AllOf(Target, Transform) accepts an entity with both
    /// and rejects one with only Target.
    /// </summary>
    public static IAllOfMatcher<GameEntity> AllOf(params IMatcher<GameEntity>[] matchers) => Matcher<GameEntity>.AllOf(matchers);

    /// <summary>
    /// Accepts an entity carrying at least one of the given indices; with the indices for Tint and
    /// Tilt, an entity holding only Tilt matches, and one holding neither does not.
    /// </summary>
    public static IAnyOfMatcher<GameEntity> AnyOf(params int[] indices) => Matcher<GameEntity>.AnyOf(indices);

    /// <summary>
    /// Like the other wrappers, this one caches nothing, so callers that need the combined filter
    /// every frame should keep the returned matcher rather than call this again.
    /// </summary>
    public static IAnyOfMatcher<GameEntity> AnyOf(params IMatcher<GameEntity>[] matchers) => Matcher<GameEntity>.AnyOf(matchers);
} // CLASS END
