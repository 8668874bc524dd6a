/// <summary>
/// Holds the Framework context and gives it one-per-context access to its unique components: the
/// change-scene command, file system, game-over flag, particle-system command and behaviour,
/// scene-change status, scene-command-owner flag, scene-management-service owner, scene type and
/// start-game-command flag. Each valued component gets a getter that finds its single carrying
/// entity through a group, a Set that creates that entity, a Replace that updates it or creates it,
/// and a Remove that destroys it. Flag components instead get a bool property that creates or
/// destroys a flagged entity. All state lives in the context's entities, not in fields.
/// </summary>
public sealed class FrameworkContext : Entitas.Context<FrameworkEntity> {

    /// <summary>
    /// GetGroup returns the group matching this component, and GetSingleEntity gives its one entity
    /// or null when none carries the component. Every has-check and Replace below relies on that
    /// null.
    /// </summary>
    public FrameworkEntity changeSceneCommandEntity { get { return GetGroup(FrameworkMatcher.ChangeSceneCommand).GetSingleEntity(); } }
    /// <summary>
    /// Reading this without the component present dereferences a null entity, so callers check
    /// hasChangeSceneCommand first.
    /// </summary>
    public ChangeSceneCommandComponent changeSceneCommand { get { return changeSceneCommandEntity.changeSceneCommand; } }
    public bool hasChangeSceneCommand { get { return changeSceneCommandEntity != null; } }

    /// <summary>
    /// Set only creates the first carrier; a second call throws, so this path can never leave two
    /// entities for one unique component.
    /// </summary>
    public FrameworkEntity SetChangeSceneCommand(ChangeSceneInfo newInfo) {
        if (hasChangeSceneCommand) {
            throw new Entitas.EntitasException("Could not set ChangeSceneCommand!\n" + this + " already has an entity with ChangeSceneCommandComponent!",
                "You should check if the context already has a changeSceneCommandEntity before setting it or use context.ReplaceChangeSceneCommand().");
        }

        // A fresh entity is made only to carry this component, so removing the component later
        // means destroying the whole entity.
        var entity = CreateEntity();
        entity.AddChangeSceneCommand(newInfo);
        return entity;
    }

    /// <summary>
    /// Replace covers both cases. With no carrier, it falls through to Set and creates one. With a
    /// carrier, it swaps the component's value in place on the existing entity, so the same entity
    /// keeps holding it.
    /// </summary>
    public void ReplaceChangeSceneCommand(ChangeSceneInfo newInfo) {
        var entity = changeSceneCommandEntity;
        if (entity == null) {
            entity = SetChangeSceneCommand(newInfo);
        } else {
            entity.ReplaceChangeSceneCommand(newInfo);
        }
    }

    public void RemoveChangeSceneCommand() {
        // Destroy removes the entire carrier entity. If no entity carries the component, the
        // getter returns null and this call fails, so callers check hasChangeSceneCommand first.
        changeSceneCommandEntity.Destroy();
    }

    /// <summary>
    /// The file system follows the same Set, Replace and Remove pattern, holding an IFileSystem
    /// value on its single entity.
    /// </summary>
    public FrameworkEntity fileSystemEntity { get { return GetGroup(FrameworkMatcher.FileSystem).GetSingleEntity(); } }
    public FileSystemComponent fileSystem { get { return fileSystemEntity.fileSystem; } }
    public bool hasFileSystem { get { return fileSystemEntity != null; } }

    public FrameworkEntity SetFileSystem(Gardaro.Framework.FileSystem.IFileSystem newValue) {
        if (hasFileSystem) {
            throw new Entitas.EntitasException("Could not set FileSystem!\n" + this + " already has an entity with FileSystemComponent!",
                "You should check if the context already has a fileSystemEntity before setting it or use context.ReplaceFileSystem().");
        }

        var entity = CreateEntity();
        entity.AddFileSystem(newValue);
        return entity;
    }

    public void ReplaceFileSystem(Gardaro.Framework.FileSystem.IFileSystem newValue) {
        var entity = fileSystemEntity;
        if (entity == null) {
            entity = SetFileSystem(newValue);
        } else {
            entity.ReplaceFileSystem(newValue);
        }
    }

    public void RemoveFileSystem() {
        fileSystemEntity.Destroy();
    }

    /// <summary>
    /// Game over is a flag with no data, so its presence on some entity is the whole state.
    /// </summary>
    public FrameworkEntity gameOverEntity { get { return GetGroup(FrameworkMatcher.GameOver).GetSingleEntity(); } }

    public bool isGameOver {
        get { return gameOverEntity != null; }
        // The setter acts only when the wanted value differs from the current presence. For
        // example, setting true with no flagged entity creates one, and setting true again changes
        // nothing. Setting false while one exists destroys it.
        set {
            var entity = gameOverEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isGameOver = true;
                } else {
                    // This destroys the flagged entity itself, not just the flag, so anything else
                    // attached to that entity goes with it.
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// The particle-system command stores an array of ParticleSystemKey targets on its single
    /// entity.
    /// </summary>
    public FrameworkEntity particleSystemCommandEntity { get { return GetGroup(FrameworkMatcher.ParticleSystemCommand).GetSingleEntity(); } }
    public ParticleSystemCommandComponent particleSystemCommand { get { return particleSystemCommandEntity.particleSystemCommand; } }
    public bool hasParticleSystemCommand { get { return particleSystemCommandEntity != null; } }

    /// <summary>
    /// Replace passes the array reference on as given, so later changes to the caller's array are
    /// seen through the component.
    /// </summary>
    public FrameworkEntity SetParticleSystemCommand(ParticleSystemKey[] newTargetParticles) {
        if (hasParticleSystemCommand) {
            throw new Entitas.EntitasException("Could not set ParticleSystemCommand!\n" + this + " already has an entity with ParticleSystemCommandComponent!",
                "You should check if the context already has a particleSystemCommandEntity before setting it or use context.ReplaceParticleSystemCommand().");
        }

        var entity = CreateEntity();
        entity.AddParticleSystemCommand(newTargetParticles);
        return entity;
    }

    public void ReplaceParticleSystemCommand(ParticleSystemKey[] newTargetParticles) {
        var entity = particleSystemCommandEntity;
        if (entity == null) {
            entity = SetParticleSystemCommand(newTargetParticles);
        } else {
            entity.ReplaceParticleSystemCommand(newTargetParticles);
        }
    }

    public void RemoveParticleSystemCommand() {
        particleSystemCommandEntity.Destroy();
    }

    public FrameworkEntity particleSystemEntity { get { return GetGroup(FrameworkMatcher.ParticleSystem).GetSingleEntity(); } }
    public ParticleSystemComponent particleSystem { get { return particleSystemEntity.particleSystem; } }
    public bool hasParticleSystem { get { return particleSystemEntity != null; } }

    /// <summary>
    /// Holds the ParticleSystemBehaviour reference on one entity, following the same create-once
    /// rule as the other Set methods.
    /// </summary>
    public FrameworkEntity SetParticleSystem(ParticleSystemBehaviour newParticleSystemBehaviour) {
        if (hasParticleSystem) {
            throw new Entitas.EntitasException("Could not set ParticleSystem!\n" + this + " already has an entity with ParticleSystemComponent!",
                "You should check if the context already has a particleSystemEntity before setting it or use context.ReplaceParticleSystem().");
        }

        var entity = CreateEntity();
        entity.AddParticleSystem(newParticleSystemBehaviour);
        return entity;
    }

    public void ReplaceParticleSystem(ParticleSystemBehaviour newParticleSystemBehaviour) {
        var entity = particleSystemEntity;
        if (entity == null) {
            entity = SetParticleSystem(newParticleSystemBehaviour);
        } else {
            entity.ReplaceParticleSystem(newParticleSystemBehaviour);
        }
    }

    public void RemoveParticleSystem() {
        particleSystemEntity.Destroy();
    }

    public FrameworkEntity sceneChangeStatusEntity { get { return GetGroup(FrameworkMatcher.SceneChangeStatus).GetSingleEntity(); } }
    public SceneChangeStatusComponent sceneChangeStatus { get { return sceneChangeStatusEntity.sceneChangeStatus; } }
    public bool hasSceneChangeStatus { get { return sceneChangeStatusEntity != null; } }

    /// <summary>
    /// The scene-change status is kept as a single value and moved between states through
    /// ReplaceSceneChangeStatus.
    /// </summary>
    public FrameworkEntity SetSceneChangeStatus(SceneChangeStatus newStatus) {
        if (hasSceneChangeStatus) {
            throw new Entitas.EntitasException("Could not set SceneChangeStatus!\n" + this + " already has an entity with SceneChangeStatusComponent!",
                "You should check if the context already has a sceneChangeStatusEntity before setting it or use context.ReplaceSceneChangeStatus().");
        }

        var entity = CreateEntity();
        entity.AddSceneChangeStatus(newStatus);
        return entity;
    }

    public void ReplaceSceneChangeStatus(SceneChangeStatus newStatus) {
        var entity = sceneChangeStatusEntity;
        if (entity == null) {
            entity = SetSceneChangeStatus(newStatus);
        } else {
            entity.ReplaceSceneChangeStatus(newStatus);
        }
    }

    public void RemoveSceneChangeStatus() {
        sceneChangeStatusEntity.Destroy();
    }

    public FrameworkEntity sceneCommandOwnerEntity { get { return GetGroup(FrameworkMatcher.SceneCommandOwner).GetSingleEntity(); } }

    public bool isSceneCommandOwner {
        get { return sceneCommandOwnerEntity != null; }
        set {
            var entity = sceneCommandOwnerEntity;
            // This works like the isGameOver setter: it creates a flagged entity when turning on
            // and destroys that entity when turning off.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isSceneCommandOwner = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    public FrameworkEntity sceneManagementServiceOwnerEntity { get { return GetGroup(FrameworkMatcher.SceneManagementServiceOwner).GetSingleEntity(); } }
    public SceneManagementServiceOwner sceneManagementServiceOwner { get { return sceneManagementServiceOwnerEntity.sceneManagementServiceOwner; } }
    public bool hasSceneManagementServiceOwner { get { return sceneManagementServiceOwnerEntity != null; } }

    /// <summary>
    /// Both relays travel together in one component, so Set and Replace always take the loading and
    /// unloading relay as a pair.
    /// </summary>
    public FrameworkEntity SetSceneManagementServiceOwner(Sigtrap.Relays.Relay newAllLoadingCompleted, Sigtrap.Relays.Relay newAllUnloadingCompleted) {
        if (hasSceneManagementServiceOwner) {
            throw new Entitas.EntitasException("Could not set SceneManagementServiceOwner!\n" + this + " already has an entity with SceneManagementServiceOwner!",
                "You should check if the context already has a sceneManagementServiceOwnerEntity before setting it or use context.ReplaceSceneManagementServiceOwner().");
        }

        var entity = CreateEntity();
        entity.AddSceneManagementServiceOwner(newAllLoadingCompleted, newAllUnloadingCompleted);
        return entity;
    }

    public void ReplaceSceneManagementServiceOwner(Sigtrap.Relays.Relay newAllLoadingCompleted, Sigtrap.Relays.Relay newAllUnloadingCompleted) {
        var entity = sceneManagementServiceOwnerEntity;
        if (entity == null) {
            entity = SetSceneManagementServiceOwner(newAllLoadingCompleted, newAllUnloadingCompleted);
        } else {
            entity.ReplaceSceneManagementServiceOwner(newAllLoadingCompleted, newAllUnloadingCompleted);
        }
    }

    public void RemoveSceneManagementServiceOwner() {
        sceneManagementServiceOwnerEntity.Destroy();
    }

    public FrameworkEntity sceneTypeEntity { get { return GetGroup(FrameworkMatcher.SceneType).GetSingleEntity(); } }
    public SceneTypeComponent sceneType { get { return sceneTypeEntity.sceneType; } }
    public bool hasSceneType { get { return sceneTypeEntity != null; } }

    /// <summary>
    /// The scene type also lives on one entity, created once and updated in place by Replace.
    /// </summary>
    public FrameworkEntity SetSceneType(SceneType newValue) {
        if (hasSceneType) {
            throw new Entitas.EntitasException("Could not set SceneType!\n" + this + " already has an entity with SceneTypeComponent!",
                "You should check if the context already has a sceneTypeEntity before setting it or use context.ReplaceSceneType().");
        }

        var entity = CreateEntity();
        entity.AddSceneType(newValue);
        return entity;
    }

    public void ReplaceSceneType(SceneType newValue) {
        var entity = sceneTypeEntity;
        if (entity == null) {
            entity = SetSceneType(newValue);
        } else {
            entity.ReplaceSceneType(newValue);
        }
    }

    public void RemoveSceneType() {
        sceneTypeEntity.Destroy();
    }

    public FrameworkEntity startGameCommandEntity { get { return GetGroup(FrameworkMatcher.StartGameCommand).GetSingleEntity(); } }

    public bool isStartGameCommand {
        get { return startGameCommandEntity != null; }
        set {
            var entity = startGameCommandEntity;
            // This works like the other flag setters; repeating an assignment that matches the
            // current state does nothing.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isStartGameCommand = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// The context is built with the component count and names from FrameworkComponentsLookup, so
    /// component indices must match that table. Creation indices start at 0. Each entity gets a
    /// SafeAERC reference counter, and new entities come from the FrameworkEntity factory.
    /// </summary>
    public FrameworkContext()
        : base(
            FrameworkComponentsLookup.TotalComponents,
            0,
            new Entitas.ContextInfo(
                "Framework",
                FrameworkComponentsLookup.componentNames,
                FrameworkComponentsLookup.componentTypes
            ),
            (entity) => new Entitas.SafeAERC(entity),
            () => new FrameworkEntity()
        ) {
    }
}
