/*
 * Holds the GameState context's unique components, each on its own entity and found by matching a
 * group and taking its single entity. Value components share one pattern. SetX creates a fresh
 * entity and throws if one already exists. ReplaceX updates the existing entity or falls back to
 * SetX. RemoveX destroys that entity outright. Flag components are exposed as isX properties whose
 * setter creates or destroys the flag's entity. Every lookup goes through GetSingleEntity, so two
 * entities with the same component would make these accessors throw rather than pick one.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class GameStateContext : Entitas.Context<GameStateEntity>
{
    /// <summary>
    /// Builds the context from the generated lookup tables: the component count, a starting
    /// creation index of 0, the context name with component names and types, a SafeAERC created per
    /// entity, and a factory producing GameStateEntity instances.
    /// </summary>
    public GameStateContext()
        : base(
            GameStateComponentsLookup.TotalComponents,
            0,
            new Entitas.ContextInfo(
                "GameState",
                GameStateComponentsLookup.componentNames,
                GameStateComponentsLookup.componentTypes
            ),
            (entity) => new Entitas.SafeAERC(entity),
            () => new GameStateEntity()
        ) {
    }

    /// <summary>
    /// Returns null when no entity has CoOpMode; the flag's presence is the whole state, so the
    /// entity carries no data.
    /// </summary>
    public GameStateEntity coOpModeEntity { get { return GetGroup(GameStateMatcher.CoOpMode).GetSingleEntity(); } }
    public bool isCoOpMode { get { return coOpModeEntity != null; } 
        set {
            var entity = coOpModeEntity;
            // Acts only when the requested state differs from the current one. Setting true while
            // an entity exists, or false while none does, is a no-op, which avoids a duplicate
            // singleton and a Destroy on null. E.g. isCoOpMode = true with no entity gives true !=
            // false, so one entity is created.
            if (value != (entity != null)) {
                if (value) {
                    // The flag goes on a newly created entity rather than on any existing one.
                    CreateEntity().isCoOpMode = true;
                } else {
                    // Destroys the whole entity, not just the flag, so anything else added to that
                    // entity would be lost with it.
                    entity.Destroy();
                }
            }
        }
    }

    public GameStateEntity crystalEntity { get { return GetGroup(GameStateMatcher.Crystal).GetSingleEntity(); } }
    /// <summary>
    /// Dereferences crystalEntity directly, so reading crystal while hasCrystal is false throws a
    /// NullReferenceException.
    /// </summary>
    public CrystalComponent crystal { get { return crystalEntity.crystal; } }
    public bool hasCrystal { get { return crystalEntity != null; } }

    /// <summary>
    /// Precondition: no Crystal entity exists yet; otherwise an EntitasException is thrown, keeping
    /// a second entity from making GetSingleEntity ambiguous. Returns the newly created entity.
    /// </summary>
    public GameStateEntity SetCrystal(ValueGauge newValue) {
        if (hasCrystal) {
            throw new Entitas.EntitasException("Could not set Crystal!\n" + this + " already has an entity with CrystalComponent!",
                "You should check if the context already has a crystalEntity before setting it or use context.ReplaceCrystal().");
        }
        var entity = CreateEntity();
        entity.AddCrystal(newValue);
        return entity;
    }

    /// <summary>
    /// Creates the Crystal entity through SetCrystal when none exists, otherwise replaces the
    /// component on the existing entity, so callers need not check hasCrystal first.
    /// </summary>
    public void ReplaceCrystal(ValueGauge newValue) {
        var entity = crystalEntity;
        if (entity == null) {
            entity = SetCrystal(newValue);
        } else {
            entity.ReplaceCrystal(newValue);
        }
    }

    /// <summary>
    /// Destroys the entity holding Crystal; with none present crystalEntity is null and this throws
    /// a NullReferenceException.
    /// </summary>
    public void RemoveCrystal() {
        crystalEntity.Destroy();
    }

    public GameStateEntity experienceEntity { get { return GetGroup(GameStateMatcher.Experience).GetSingleEntity(); } }
    public ExperienceComponent experience { get { return experienceEntity.experience; } }
    public bool hasExperience { get { return experienceEntity != null; } }

    /// <summary>
    /// Experience stores a ValueGauge like Crystal and follows the same set-once rule.
    /// </summary>
    public GameStateEntity SetExperience(ValueGauge newValue) {
        if (hasExperience) {
            throw new Entitas.EntitasException("Could not set Experience!\n" + this + " already has an entity with ExperienceComponent!",
                "You should check if the context already has a experienceEntity before setting it or use context.ReplaceExperience().");
        }
        var entity = CreateEntity();
        entity.AddExperience(newValue);
        return entity;
    }

    public void ReplaceExperience(ValueGauge newValue) {
        var entity = experienceEntity;
        if (entity == null) {
            entity = SetExperience(newValue);
        } else {
            entity.ReplaceExperience(newValue);
        }
    }

    public void RemoveExperience() {
        experienceEntity.Destroy();
    }

    public GameStateEntity gameJustCompletedEntity { get { return GetGroup(GameStateMatcher.GameJustCompleted).GetSingleEntity(); } }
    public bool isGameJustCompleted { get { return gameJustCompletedEntity != null; } 
        set {
            var entity = gameJustCompletedEntity;
            // E.g. isGameJustCompleted = false with an entity present gives false != true, so the
            // entity is destroyed; with no entity the comparison is false and nothing happens.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isGameJustCompleted = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// Gold is a third ValueGauge singleton; its Set, Replace and Remove behave exactly as
    /// Crystal's do, including the exception on a second Set.
    /// </summary>
    public GameStateEntity goldEntity { get { return GetGroup(GameStateMatcher.Gold).GetSingleEntity(); } }
    public GoldComponent gold { get { return goldEntity.gold; } }
    public bool hasGold { get { return goldEntity != null; } }

    public GameStateEntity SetGold(ValueGauge newValue) {
        if (hasGold) {
            throw new Entitas.EntitasException("Could not set Gold!\n" + this + " already has an entity with GoldComponent!",
                "You should check if the context already has a goldEntity before setting it or use context.ReplaceGold().");
        }
        var entity = CreateEntity();
        entity.AddGold(newValue);
        return entity;
    }

    public void ReplaceGold(ValueGauge newValue) {
        var entity = goldEntity;
        if (entity == null) {
            entity = SetGold(newValue);
        } else {
            entity.ReplaceGold(newValue);
        }
    }

    public void RemoveGold() {
        goldEntity.Destroy();
    }

    /// <summary>
    /// Each read of isInGame performs a fresh group lookup, as every accessor in this context does.
    /// </summary>
    public GameStateEntity inGameEntity { get { return GetGroup(GameStateMatcher.InGame).GetSingleEntity(); } }
    public bool isInGame { get { return inGameEntity != null; } 
        set {
            var entity = inGameEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isInGame = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    public GameStateEntity lastOverworldPortalLocationEntity { get { return GetGroup(GameStateMatcher.LastOverworldPortalLocation).GetSingleEntity(); } }
    public LastOverworldPortalLocationComponent lastOverworldPortalLocation { get { return lastOverworldPortalLocationEntity.lastOverworldPortalLocation; } }
    public bool hasLastOverworldPortalLocation { get { return lastOverworldPortalLocationEntity != null; } }

    /// <summary>
    /// Stores a UnityEngine.Vector3; throws if a LastOverworldPortalLocation entity already exists.
    /// </summary>
    public GameStateEntity SetLastOverworldPortalLocation(UnityEngine.Vector3 newValue) {
        if (hasLastOverworldPortalLocation) {
            throw new Entitas.EntitasException("Could not set LastOverworldPortalLocation!\n" + this + " already has an entity with LastOverworldPortalLocationComponent!",
                "You should check if the context already has a lastOverworldPortalLocationEntity before setting it or use context.ReplaceLastOverworldPortalLocation().");
        }
        var entity = CreateEntity();
        entity.AddLastOverworldPortalLocation(newValue);
        return entity;
    }

    public void ReplaceLastOverworldPortalLocation(UnityEngine.Vector3 newValue) {
        var entity = lastOverworldPortalLocationEntity;
        if (entity == null) {
            entity = SetLastOverworldPortalLocation(newValue);
        } else {
            entity.ReplaceLastOverworldPortalLocation(newValue);
        }
    }

    public void RemoveLastOverworldPortalLocation() {
        lastOverworldPortalLocationEntity.Destroy();
    }

    public GameStateEntity levelEntity { get { return GetGroup(GameStateMatcher.Level).GetSingleEntity(); } }
    public LevelComponent level { get { return levelEntity.level; } }
    public bool hasLevel { get { return levelEntity != null; } }

    /// <summary>
    /// Worked case: SetLevel(3) on an empty context creates one entity whose level holds 3; a later
    /// ReplaceLevel(4) updates that same entity instead of creating another.
    /// </summary>
    public GameStateEntity SetLevel(int newValue) {
        if (hasLevel) {
            throw new Entitas.EntitasException("Could not set Level!\n" + this + " already has an entity with LevelComponent!",
                "You should check if the context already has a levelEntity before setting it or use context.ReplaceLevel().");
        }
        var entity = CreateEntity();
        entity.AddLevel(newValue);
        return entity;
    }

    public void ReplaceLevel(int newValue) {
        var entity = levelEntity;
        if (entity == null) {
            entity = SetLevel(newValue);
        } else {
            entity.ReplaceLevel(newValue);
        }
    }

    public void RemoveLevel() {
        levelEntity.Destroy();
    }

    public GameStateEntity pauseEntity { get { return GetGroup(GameStateMatcher.Pause).GetSingleEntity(); } }
    public PauseComponent pause { get { return pauseEntity.pause; } }
    public bool hasPause { get { return pauseEntity != null; } }

    /// <summary>
    /// Pause holds a PauseFlags value rather than being a flag component, so one entity carries it
    /// and ReplacePause overwrites the stored value as a whole.
    /// </summary>
    public GameStateEntity SetPause(PauseFlags newFlags) {
        if (hasPause) {
            throw new Entitas.EntitasException("Could not set Pause!\n" + this + " already has an entity with PauseComponent!",
                "You should check if the context already has a pauseEntity before setting it or use context.ReplacePause().");
        }
        var entity = CreateEntity();
        entity.AddPause(newFlags);
        return entity;
    }

    public void ReplacePause(PauseFlags newFlags) {
        var entity = pauseEntity;
        if (entity == null) {
            entity = SetPause(newFlags);
        } else {
            entity.ReplacePause(newFlags);
        }
    }

    public void RemovePause() {
        pauseEntity.Destroy();
    }

    public GameStateEntity questFastForwardDataEntity { get { return GetGroup(GameStateMatcher.QuestFastForwardData).GetSingleEntity(); } }
    public QuestFastForwardDataComponent questFastForwardData { get { return questFastForwardDataEntity.questFastForwardData; } }
    public bool hasQuestFastForwardData { get { return questFastForwardDataEntity != null; } }

    /// <summary>
    /// The value is keyed by QuestData, each entry mapping UnitSpawner to an int; throws if the
    /// singleton already exists.
    /// </summary>
    public GameStateEntity SetQuestFastForwardData(Dictionary<QuestData, Dictionary<UnitSpawner, int>> newFinishedSpawners) {
        if (hasQuestFastForwardData) {
            throw new Entitas.EntitasException("Could not set QuestFastForwardData!\n" + this + " already has an entity with QuestFastForwardDataComponent!",
                "You should check if the context already has a questFastForwardDataEntity before setting it or use context.ReplaceQuestFastForwardData().");
        }
        var entity = CreateEntity();
        entity.AddQuestFastForwardData(newFinishedSpawners);
        return entity;
    }

    public void ReplaceQuestFastForwardData(Dictionary<QuestData, Dictionary<UnitSpawner, int>> newFinishedSpawners) {
        var entity = questFastForwardDataEntity;
        if (entity == null) {
            entity = SetQuestFastForwardData(newFinishedSpawners);
        } else {
            entity.ReplaceQuestFastForwardData(newFinishedSpawners);
        }
    }

    /// <summary>
    /// Throws a NullReferenceException when no QuestFastForwardData entity exists, so check
    /// hasQuestFastForwardData before calling.
    /// </summary>
    public void RemoveQuestFastForwardData() {
        questFastForwardDataEntity.Destroy();
    }
}
