// Stand-in for Entitas: IContext/Context<TEntity> and ContextInfo.
using System;
using System.Collections.Generic;

namespace Entitas {

    public class ContextInfo {
        public readonly string name;
        public readonly string[] componentNames;
        public readonly Type[] componentTypes;

        public ContextInfo(string name, string[] componentNames, Type[] componentTypes) {
            this.name = name;
            this.componentNames = componentNames;
            this.componentTypes = componentTypes;
        }
    }

    public delegate void ContextEntityChanged(IContext context, IEntity entity);

    public interface IContext {
        event ContextEntityChanged OnEntityCreated;

        int totalComponents { get; }
        Stack<IComponent>[] componentPools { get; }
        ContextInfo contextInfo { get; }
        int count { get; }
        int retainedEntitiesCount { get; }

        void DestroyAllEntities();
        void AddEntityIndex(IEntityIndex entityIndex);
        IEntityIndex GetEntityIndex(string name);
        void Reset();
    }

    public interface IContext<TEntity> : IContext where TEntity : class, IEntity {
        TEntity CreateEntity();
        bool HasEntity(TEntity entity);
        TEntity[] GetEntities();
        IGroup<TEntity> GetGroup(IMatcher<TEntity> matcher);
    }

    public class ContextDoesNotContainEntityException : EntitasException {
        public ContextDoesNotContainEntityException(string message, string hint)
            : base(message + "\nContext does not contain entity!", hint) {
        }
    }

    public class ContextEntityIndexDoesAlreadyExistException : EntitasException {
        public ContextEntityIndexDoesAlreadyExistException(IContext context, string name)
            : base("Cannot add EntityIndex '" + name + "' to context '" + context + "'!", "An EntityIndex with this name has already been added.") {
        }
    }

    public class ContextEntityIndexDoesNotExistException : EntitasException {
        public ContextEntityIndexDoesNotExistException(IContext context, string name)
            : base("Cannot get EntityIndex '" + name + "' from context '" + context + "'!", "No EntityIndex with this name has been added.") {
        }
    }

    public class ContextStillHasRetainedEntitiesException : EntitasException {
        public ContextStillHasRetainedEntitiesException(IContext context, int count)
            : base("'" + context + "' detected retained entities although all entities got destroyed!",
                "Did you release all entities? " + count + " entities are still retained.") {
        }
    }

    public class ContextInfoException : EntitasException {
        public ContextInfoException(IContext context, ContextInfo contextInfo)
            : base("Invalid ContextInfo for '" + context + "'!\nExpected " + context.totalComponents + " componentName(s) but got "
                + contextInfo.componentNames.Length + ".", "The generated context code is out of date with the components lookup.") {
        }
    }

    /// Owns the entities of one kind: creates and reuses them, and keeps every group up to date.
    public class Context<TEntity> : IContext<TEntity> where TEntity : class, IEntity {

        /// <summary>
        /// Unlike Entitas, this stub has no events for group creation or for entity destruction
        /// (before or after). Only entity creation is announced.
        /// </summary>
        public event ContextEntityChanged OnEntityCreated;

        readonly int _totalComponents;
        readonly Stack<IComponent>[] _componentPools;
        readonly ContextInfo _contextInfo;
        readonly Func<IEntity, IAERC> _aercFactory;
        readonly Func<TEntity> _entityFactory;

        readonly HashSet<TEntity> _entities = new HashSet<TEntity>();
        readonly Stack<TEntity> _reusableEntities = new Stack<TEntity>();
        readonly HashSet<TEntity> _retainedEntities = new HashSet<TEntity>();
        readonly Dictionary<IMatcher<TEntity>, IGroup<TEntity>> _groups = new Dictionary<IMatcher<TEntity>, IGroup<TEntity>>();
        readonly List<IGroup<TEntity>>[] _groupsForIndex;
        readonly Dictionary<string, IEntityIndex> _entityIndices = new Dictionary<string, IEntityIndex>();

        readonly int _startCreationIndex;
        int _creationIndex;
        TEntity[] _entitiesCache;

        readonly EntityComponentChanged _cachedComponentChanged;
        readonly EntityComponentReplaced _cachedComponentReplaced;
        readonly EntityEvent _cachedEntityReleased;
        readonly EntityEvent _cachedDestroyEntity;

        public Context(int totalComponents, int startCreationIndex, ContextInfo contextInfo, Func<IEntity, IAERC> aercFactory, Func<TEntity> entityFactory) {
            _totalComponents = totalComponents;
            _startCreationIndex = startCreationIndex;
            _creationIndex = startCreationIndex;
            _contextInfo = contextInfo;
            // A null contextInfo throws a NullReferenceException here. Entitas instead builds a
            // default ContextInfo when none is given.
            if (contextInfo.componentNames.Length != totalComponents) {
                throw new ContextInfoException(this, contextInfo);
            }
            // A null aercFactory is kept as it is here and fails at the first new entity. Entitas
            // falls back to a SafeAERC per entity.
            _aercFactory = aercFactory;
            _entityFactory = entityFactory;
            _componentPools = new Stack<IComponent>[totalComponents];
            _groupsForIndex = new List<IGroup<TEntity>>[totalComponents];

            _cachedComponentChanged = UpdateGroupsComponentAddedOrRemoved;
            _cachedComponentReplaced = UpdateGroupsComponentReplaced;
            _cachedEntityReleased = OnEntityReleasedHandler;
            _cachedDestroyEntity = OnDestroyEntityHandler;
        }

        public int totalComponents { get { return _totalComponents; } }
        public Stack<IComponent>[] componentPools { get { return _componentPools; } }
        public ContextInfo contextInfo { get { return _contextInfo; } }
        public int count { get { return _entities.Count; } }
        public int retainedEntitiesCount { get { return _retainedEntities.Count; } }

        public TEntity CreateEntity() {
            TEntity entity;
            if (_reusableEntities.Count > 0) {
                entity = _reusableEntities.Pop();
                entity.Reactivate(_creationIndex++);
            } else {
                entity = _entityFactory();
                entity.Initialize(_creationIndex++, _totalComponents, _componentPools, _contextInfo, _aercFactory(entity));
            }
            _entities.Add(entity);
            entity.Retain(this);
            _entitiesCache = null;
            entity.OnComponentAdded += _cachedComponentChanged;
            entity.OnComponentRemoved += _cachedComponentChanged;
            entity.OnComponentReplaced += _cachedComponentReplaced;
            entity.OnEntityReleased += _cachedEntityReleased;
            entity.OnDestroyEntity += _cachedDestroyEntity;
            if (OnEntityCreated != null) {
                OnEntityCreated(this, entity);
            }
            return entity;
        }

        public void DestroyAllEntities() {
            foreach (var entity in GetEntities()) {
                entity.Destroy();
            }
            _entities.Clear();
            if (_retainedEntities.Count != 0) {
                throw new ContextStillHasRetainedEntitiesException(this, _retainedEntities.Count);
            }
        }

        public bool HasEntity(TEntity entity) {
            return _entities.Contains(entity);
        }

        public TEntity[] GetEntities() {
            if (_entitiesCache == null) {
                _entitiesCache = new TEntity[_entities.Count];
                _entities.CopyTo(_entitiesCache);
            }
            return _entitiesCache;
        }

        /// Identical matchers share one group, filled at once with the entities that match.
        public IGroup<TEntity> GetGroup(IMatcher<TEntity> matcher) {
            IGroup<TEntity> group;
            if (!_groups.TryGetValue(matcher, out group)) {
                group = new Group<TEntity>(matcher);
                foreach (var entity in GetEntities()) {
                    group.HandleEntitySilently(entity);
                }
                _groups.Add(matcher, group);
                foreach (var index in matcher.indices) {
                    if (_groupsForIndex[index] == null) {
                        _groupsForIndex[index] = new List<IGroup<TEntity>>();
                    }
                    _groupsForIndex[index].Add(group);
                }
            }
            return group;
        }

        public void AddEntityIndex(IEntityIndex entityIndex) {
            if (_entityIndices.ContainsKey(entityIndex.name)) {
                throw new ContextEntityIndexDoesAlreadyExistException(this, entityIndex.name);
            }
            _entityIndices.Add(entityIndex.name, entityIndex);
        }

        public IEntityIndex GetEntityIndex(string name) {
            IEntityIndex entityIndex;
            if (!_entityIndices.TryGetValue(name, out entityIndex)) {
                throw new ContextEntityIndexDoesNotExistException(this, name);
            }
            return entityIndex;
        }

        /// Destroys every entity and starts creation indices over.
        public void Reset() {
            DestroyAllEntities();
            _creationIndex = _startCreationIndex;
        }

        public override string ToString() {
            return _contextInfo.name;
        }

        void UpdateGroupsComponentAddedOrRemoved(IEntity entity, int index, IComponent component) {
            var groups = _groupsForIndex[index];
            if (groups != null) {
                var tEntity = (TEntity)entity;
                // Every group learns the new membership before any handler runs.
                var events = new List<GroupChanged<TEntity>>(groups.Count);
                var eventGroups = new List<IGroup<TEntity>>(groups.Count);
                for (int i = 0; i < groups.Count; i++) {
                    var groupEvent = groups[i].HandleEntity(tEntity);
                    if (groupEvent != null) {
                        events.Add(groupEvent);
                        eventGroups.Add(groups[i]);
                    }
                }
                for (int i = 0; i < events.Count; i++) {
                    events[i](eventGroups[i], tEntity, index, component);
                }
            }
        }

        void UpdateGroupsComponentReplaced(IEntity entity, int index, IComponent previousComponent, IComponent newComponent) {
            var groups = _groupsForIndex[index];
            if (groups != null) {
                var tEntity = (TEntity)entity;
                foreach (var group in groups.ToArray()) {
                    group.UpdateEntity(tEntity, index, previousComponent, newComponent);
                }
            }
        }

        void OnEntityReleasedHandler(IEntity entity) {
            if (entity.isEnabled) {
                throw new EntitasException("Cannot release " + entity + "!", "The entity is still active; only destroyed entities can be released.");
            }
            var tEntity = (TEntity)entity;
            entity.RemoveAllOnEntityReleasedHandlers();
            _retainedEntities.Remove(tEntity);
            _reusableEntities.Push(tEntity);
        }

        void OnDestroyEntityHandler(IEntity entity) {
            var tEntity = (TEntity)entity;
            if (!_entities.Remove(tEntity)) {
                throw new ContextDoesNotContainEntityException("'" + this + "' cannot destroy " + tEntity + "!",
                    "This can happen if an entity is destroyed twice or belongs to another context.");
            }
            _entitiesCache = null;
            tEntity.InternalDestroy();
            if (tEntity.retainCount == 1) {
                // Only the context still holds it: reuse it right away.
                tEntity.OnEntityReleased -= _cachedEntityReleased;
                _reusableEntities.Push(tEntity);
                tEntity.Release(this);
                tEntity.RemoveAllOnEntityReleasedHandlers();
            } else {
                _retainedEntities.Add(tEntity);
                tEntity.Release(this);
            }
        }
    }
}
