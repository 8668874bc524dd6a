// Stand-in for Entitas: keyed lookups of a group's entities (PrimaryEntityIndex, EntityIndex).
using System;
using System.Collections.Generic;

namespace Entitas {

    public interface IEntityIndex {
        string name { get; }
        void Activate();
        void Deactivate();
    }

    public class EntityIndexException : EntitasException {
        public EntityIndexException(string message, string hint) : base(message, hint) {
        }
    }

    /// Follows a group: an entity is indexed under its key while it is in the group, and the key
    /// is read again from the component that was there when it leaves.
    public abstract class AbstractEntityIndex<TEntity, TKey> : IEntityIndex where TEntity : class, IEntity {

        protected readonly string _name;
        protected readonly IGroup<TEntity> _group;
        protected readonly Func<TEntity, IComponent, TKey> _getKey;

        protected AbstractEntityIndex(string name, IGroup<TEntity> group, Func<TEntity, IComponent, TKey> getKey) {
            _name = name;
            _group = group;
            _getKey = getKey;
        }

        public string name { get { return _name; } }

        public virtual void Activate() {
            _group.OnEntityAdded += OnEntityAdded;
            _group.OnEntityRemoved += OnEntityRemoved;
        }

        public virtual void Deactivate() {
            _group.OnEntityAdded -= OnEntityAdded;
            _group.OnEntityRemoved -= OnEntityRemoved;
            Clear();
        }

        /// Indexes the entities already in the group, handing getKey the component as the events do.
        protected void IndexEntities(IGroup<TEntity> group) {
            var indices = group.matcher.indices;
            foreach (var entity in group) {
                AddEntity(_getKey(entity, indices.Length == 1 ? entity.GetComponent(indices[0]) : null), entity);
            }
        }

        void OnEntityAdded(IGroup<TEntity> group, TEntity entity, int index, IComponent component) {
            AddEntity(_getKey(entity, component), entity);
        }

        void OnEntityRemoved(IGroup<TEntity> group, TEntity entity, int index, IComponent component) {
            RemoveEntity(_getKey(entity, component), entity);
        }

        protected abstract void Clear();
        protected abstract void AddEntity(TKey key, TEntity entity);
        protected abstract void RemoveEntity(TKey key, TEntity entity);

        public override string ToString() {
            return _name;
        }
    }

    /// At most one entity per key; a second entity with a taken key throws.
    public class PrimaryEntityIndex<TEntity, TKey> : AbstractEntityIndex<TEntity, TKey> where TEntity : class, IEntity {

        readonly Dictionary<TKey, TEntity> _index;

        public PrimaryEntityIndex(string name, IGroup<TEntity> group, Func<TEntity, IComponent, TKey> getKey)
            : base(name, group, getKey) {
            _index = new Dictionary<TKey, TEntity>();
            Activate();
        }

        public override void Activate() {
            base.Activate();
            IndexEntities(_group);
        }

        /// The entity with the key, or null.
        public TEntity GetEntity(TKey key) {
            TEntity entity;
            _index.TryGetValue(key, out entity);
            return entity;
        }

        protected override void Clear() {
            _index.Clear();
        }

        protected override void AddEntity(TKey key, TEntity entity) {
            if (_index.ContainsKey(key)) {
                throw new EntityIndexException("Entity for key '" + key + "' already exists!",
                    "Only one entity for a primary key is allowed.");
            }
            _index.Add(key, entity);
        }

        protected override void RemoveEntity(TKey key, TEntity entity) {
            _index.Remove(key);
        }
    }

    /// Any number of entities per key.
    public class EntityIndex<TEntity, TKey> : AbstractEntityIndex<TEntity, TKey> where TEntity : class, IEntity {

        readonly Dictionary<TKey, HashSet<TEntity>> _index;

        public EntityIndex(string name, IGroup<TEntity> group, Func<TEntity, IComponent, TKey> getKey)
            : base(name, group, getKey) {
            _index = new Dictionary<TKey, HashSet<TEntity>>();
            Activate();
        }

        public override void Activate() {
            base.Activate();
            IndexEntities(_group);
        }

        /// The entities with the key; an empty set when there are none.
        public HashSet<TEntity> GetEntities(TKey key) {
            HashSet<TEntity> entities;
            if (!_index.TryGetValue(key, out entities)) {
                entities = new HashSet<TEntity>();
                _index.Add(key, entities);
            }
            return entities;
        }

        protected override void Clear() {
            _index.Clear();
        }

        protected override void AddEntity(TKey key, TEntity entity) {
            GetEntities(key).Add(entity);
        }

        protected override void RemoveEntity(TKey key, TEntity entity) {
            GetEntities(key).Remove(entity);
        }
    }
}
