// Stand-in for Entitas: IGroup/Group<TEntity>, the live set of a context's entities that match one matcher.
using System.Collections;
using System.Collections.Generic;

namespace Entitas {

    public delegate void GroupChanged<TEntity>(IGroup<TEntity> group, TEntity entity, int index, IComponent component) where TEntity : class, IEntity;
    public delegate void GroupUpdated<TEntity>(IGroup<TEntity> group, TEntity entity, int index, IComponent previousComponent, IComponent newComponent) where TEntity : class, IEntity;

    public interface IGroup {
        int count { get; }
    }

    public interface IGroup<TEntity> : IGroup, IEnumerable<TEntity> where TEntity : class, IEntity {
        event GroupChanged<TEntity> OnEntityAdded;
        event GroupChanged<TEntity> OnEntityRemoved;
        event GroupUpdated<TEntity> OnEntityUpdated;

        IMatcher<TEntity> matcher { get; }

        void HandleEntitySilently(TEntity entity);
        GroupChanged<TEntity> HandleEntity(TEntity entity);
        void UpdateEntity(TEntity entity, int index, IComponent previousComponent, IComponent newComponent);

        bool ContainsEntity(TEntity entity);
        TEntity[] GetEntities();
        List<TEntity> GetEntities(List<TEntity> buffer);
        TEntity GetSingleEntity();
    }

    public class GroupSingleEntityException : EntitasException {
        public GroupSingleEntityException(int count)
            : base("Cannot get the single entity from a group!", "The group contains " + count + " entities.") {
        }
    }

    public class Group<TEntity> : IGroup<TEntity> where TEntity : class, IEntity {

        public event GroupChanged<TEntity> OnEntityAdded;
        public event GroupChanged<TEntity> OnEntityRemoved;
        public event GroupUpdated<TEntity> OnEntityUpdated;

        readonly IMatcher<TEntity> _matcher;
        readonly HashSet<TEntity> _entities = new HashSet<TEntity>();
        TEntity[] _entitiesCache;
        TEntity _singleEntityCache;

        public Group(IMatcher<TEntity> matcher) {
            _matcher = matcher;
        }

        public int count { get { return _entities.Count; } }
        public IMatcher<TEntity> matcher { get { return _matcher; } }

        public void HandleEntitySilently(TEntity entity) {
            if (_matcher.Matches(entity)) {
                Add(entity);
            } else {
                Remove(entity);
            }
        }

        /// Updates membership and returns the event to raise, or null when nothing changed.
        public GroupChanged<TEntity> HandleEntity(TEntity entity) {
            if (_matcher.Matches(entity)) {
                return Add(entity) ? OnEntityAdded : null;
            }
            return Remove(entity) ? OnEntityRemoved : null;
        }

        public void UpdateEntity(TEntity entity, int index, IComponent previousComponent, IComponent newComponent) {
            if (_entities.Contains(entity)) {
                if (OnEntityRemoved != null) {
                    OnEntityRemoved(this, entity, index, previousComponent);
                }
                if (OnEntityAdded != null) {
                    OnEntityAdded(this, entity, index, newComponent);
                }
                if (OnEntityUpdated != null) {
                    OnEntityUpdated(this, entity, index, previousComponent, newComponent);
                }
            }
        }

        bool Add(TEntity entity) {
            if (!entity.isEnabled || !_entities.Add(entity)) {
                return false;
            }
            _entitiesCache = null;
            _singleEntityCache = null;
            entity.Retain(this);
            return true;
        }

        bool Remove(TEntity entity) {
            if (!_entities.Remove(entity)) {
                return false;
            }
            _entitiesCache = null;
            _singleEntityCache = null;
            entity.Release(this);
            return true;
        }

        public bool ContainsEntity(TEntity entity) {
            return _entities.Contains(entity);
        }

        public TEntity[] GetEntities() {
            if (_entitiesCache == null) {
                _entitiesCache = new TEntity[_entities.Count];
                _entities.CopyTo(_entitiesCache);
            }
            return _entitiesCache;
        }

        public List<TEntity> GetEntities(List<TEntity> buffer) {
            buffer.Clear();
            buffer.AddRange(_entities);
            return buffer;
        }

        /// The one entity in the group, null when empty; more than one throws.
        public TEntity GetSingleEntity() {
            if (_singleEntityCache == null) {
                var c = _entities.Count;
                if (c == 1) {
                    foreach (var entity in _entities) {
                        _singleEntityCache = entity;
                    }
                } else if (c != 0) {
                    throw new GroupSingleEntityException(c);
                }
            }
            return _singleEntityCache;
        }

        /// Enumerates a snapshot, so the group may change while it is walked.
        public IEnumerator<TEntity> GetEnumerator() {
            // Entitas enumerates the live set instead, so adding or removing group members inside
            // a foreach throws there but not with this stub.
            return ((IEnumerable<TEntity>)GetEntities()).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        public override string ToString() {
            return "Group(" + _matcher + ")";
        }
    }
}
