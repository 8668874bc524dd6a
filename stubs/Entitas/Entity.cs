// Stand-in for Entitas: IComponent, IEntity/Entity, reference counting (AERC) and EntitasException.
using System;
using System.Collections.Generic;
using System.Text;

namespace Entitas {

    public interface IComponent {
    }

    public class EntitasException : Exception {
        public EntitasException(string message, string hint)
            : base(hint != null ? message + "\n" + hint : message) {
        }
    }

    public delegate void EntityComponentChanged(IEntity entity, int index, IComponent component);
    public delegate void EntityComponentReplaced(IEntity entity, int index, IComponent previousComponent, IComponent newComponent);
    public delegate void EntityEvent(IEntity entity);

    /// Automatic entity reference counting: who holds an entity, so it is reused only when nobody does.
    public interface IAERC {
        int retainCount { get; }
        void Retain(object owner);
        void Release(object owner);
    }

    /// Tracks each owner, so a second retain or a release by a stranger throws.
    public sealed class SafeAERC : IAERC {
        readonly IEntity _entity;
        readonly HashSet<object> _owners = new HashSet<object>();

        public SafeAERC(IEntity entity) {
            _entity = entity;
        }

        public int retainCount { get { return _owners.Count; } }
        public HashSet<object> owners { get { return _owners; } }

        public void Retain(object owner) {
            // This stub throws the base EntitasException, here and in Release. Entitas throws a
            // dedicated subclass for each case, so a catch for those types never matches here.
            if (!_owners.Add(owner)) {
                throw new EntitasException("'" + owner + "' cannot retain " + _entity + "!", "The entity is already retained by this object.");
            }
        }

        public void Release(object owner) {
            if (!_owners.Remove(owner)) {
                throw new EntitasException("'" + owner + "' cannot release " + _entity + "!", "The entity is not retained by this object.");
            }
        }
    }

    /// Counts owners without checking them.
    public sealed class UnsafeAERC : IAERC {
        int _retainCount;

        public int retainCount { get { return _retainCount; } }

        public void Retain(object owner) {
            _retainCount += 1;
        }

        public void Release(object owner) {
            _retainCount -= 1;
        }
    }

    public interface IEntity : IAERC {
        event EntityComponentChanged OnComponentAdded;
        event EntityComponentChanged OnComponentRemoved;
        event EntityComponentReplaced OnComponentReplaced;
        event EntityEvent OnEntityReleased;
        event EntityEvent OnDestroyEntity;

        int totalComponents { get; }
        int creationIndex { get; }
        bool isEnabled { get; }
        Stack<IComponent>[] componentPools { get; }
        ContextInfo contextInfo { get; }
        IAERC aerc { get; }

        void Initialize(int creationIndex, int totalComponents, Stack<IComponent>[] componentPools, ContextInfo contextInfo, IAERC aerc);
        void Reactivate(int creationIndex);

        void AddComponent(int index, IComponent component);
        void RemoveComponent(int index);
        void ReplaceComponent(int index, IComponent component);
        IComponent GetComponent(int index);
        IComponent[] GetComponents();
        int[] GetComponentIndices();
        bool HasComponent(int index);
        bool HasComponents(int[] indices);
        bool HasAnyComponent(int[] indices);
        void RemoveAllComponents();
        Stack<IComponent> GetComponentPool(int index);
        IComponent CreateComponent(int index, Type type);
        T CreateComponent<T>(int index) where T : new();

        void Destroy();
        void InternalDestroy();
        void RemoveAllOnEntityReleasedHandlers();
    }

    public class Entity : IEntity {

        public event EntityComponentChanged OnComponentAdded;
        public event EntityComponentChanged OnComponentRemoved;
        public event EntityComponentReplaced OnComponentReplaced;
        public event EntityEvent OnEntityReleased;
        public event EntityEvent OnDestroyEntity;

        int _creationIndex;
        bool _isEnabled;
        IComponent[] _components;
        Stack<IComponent>[] _componentPools;
        ContextInfo _contextInfo;
        IAERC _aerc;
        IComponent[] _componentsCache;
        int[] _componentIndicesCache;
        string _toStringCache;

        public int totalComponents { get { return _components.Length; } }
        public int creationIndex { get { return _creationIndex; } }
        public bool isEnabled { get { return _isEnabled; } }
        public Stack<IComponent>[] componentPools { get { return _componentPools; } }
        public ContextInfo contextInfo { get { return _contextInfo; } }
        public IAERC aerc { get { return _aerc; } }
        public int retainCount { get { return _aerc.retainCount; } }

        public void Initialize(int creationIndex, int totalComponents, Stack<IComponent>[] componentPools, ContextInfo contextInfo, IAERC aerc) {
            _components = new IComponent[totalComponents];
            _componentPools = componentPools;
            _contextInfo = contextInfo;
            // A null aerc or contextInfo is stored as it is in this stub, so Retain or building a
            // message would throw a NullReferenceException. Entitas substitutes a SafeAERC and a
            // default ContextInfo.
            _aerc = aerc;
            Reactivate(creationIndex);
        }

        public void Reactivate(int creationIndex) {
            _creationIndex = creationIndex;
            _isEnabled = true;
            _toStringCache = null;
        }

        string NameOf(int index) {
            var names = _contextInfo.componentNames;
            return names != null && index < names.Length ? names[index] : index.ToString();
        }

        public void AddComponent(int index, IComponent component) {
            if (!_isEnabled) {
                throw new EntityIsNotEnabledException("Cannot add component '" + NameOf(index) + "' to " + this + "!");
            }
            if (HasComponent(index)) {
                throw new EntityAlreadyHasComponentException(index, "Cannot add component '" + NameOf(index) + "' to " + this + "!",
                    "You should check if an entity already has the component before adding it or use entity.ReplaceComponent().");
            }
            _components[index] = component;
            ClearCaches();
            if (OnComponentAdded != null) {
                OnComponentAdded(this, index, component);
            }
        }

        public void RemoveComponent(int index) {
            if (!_isEnabled) {
                throw new EntityIsNotEnabledException("Cannot remove component '" + NameOf(index) + "' from " + this + "!");
            }
            if (!HasComponent(index)) {
                throw new EntityDoesNotHaveComponentException(index, "Cannot remove component '" + NameOf(index) + "' from " + this + "!",
                    "You should check if an entity has the component before removing it.");
            }
            ReplaceComponentInternal(index, null);
        }

        public void ReplaceComponent(int index, IComponent component) {
            if (!_isEnabled) {
                throw new EntityIsNotEnabledException("Cannot replace component '" + NameOf(index) + "' on " + this + "!");
            }
            if (HasComponent(index)) {
                ReplaceComponentInternal(index, component);
            } else if (component != null) {
                AddComponent(index, component);
            }
        }

        void ReplaceComponentInternal(int index, IComponent replacement) {
            var previous = _components[index];
            if (replacement != previous) {
                _components[index] = replacement;
                _componentsCache = null;
                if (replacement != null) {
                    if (OnComponentReplaced != null) {
                        OnComponentReplaced(this, index, previous, replacement);
                    }
                } else {
                    _componentIndicesCache = null;
                    _toStringCache = null;
                    if (OnComponentRemoved != null) {
                        OnComponentRemoved(this, index, previous);
                    }
                }
                GetComponentPool(index).Push(previous);
            } else if (OnComponentReplaced != null) {
                OnComponentReplaced(this, index, previous, replacement);
            }
        }

        void ClearCaches() {
            _componentsCache = null;
            _componentIndicesCache = null;
            _toStringCache = null;
        }

        public IComponent GetComponent(int index) {
            if (!HasComponent(index)) {
                throw new EntityDoesNotHaveComponentException(index, "Cannot get component '" + NameOf(index) + "' from " + this + "!",
                    "You should check if an entity has the component before getting it.");
            }
            return _components[index];
        }

        public IComponent[] GetComponents() {
            if (_componentsCache == null) {
                var list = new List<IComponent>();
                foreach (var component in _components) {
                    if (component != null) {
                        list.Add(component);
                    }
                }
                _componentsCache = list.ToArray();
            }
            return _componentsCache;
        }

        public int[] GetComponentIndices() {
            if (_componentIndicesCache == null) {
                var list = new List<int>();
                for (int i = 0; i < _components.Length; i++) {
                    if (_components[i] != null) {
                        list.Add(i);
                    }
                }
                _componentIndicesCache = list.ToArray();
            }
            return _componentIndicesCache;
        }

        public bool HasComponent(int index) {
            return _components[index] != null;
        }

        public bool HasComponents(int[] indices) {
            foreach (var index in indices) {
                if (_components[index] == null) {
                    return false;
                }
            }
            return true;
        }

        public bool HasAnyComponent(int[] indices) {
            foreach (var index in indices) {
                if (_components[index] != null) {
                    return true;
                }
            }
            return false;
        }

        public void RemoveAllComponents() {
            _toStringCache = null;
            for (int i = 0; i < _components.Length; i++) {
                if (_components[i] != null) {
                    ReplaceComponentInternal(i, null);
                }
            }
        }

        public Stack<IComponent> GetComponentPool(int index) {
            var pool = _componentPools[index];
            if (pool == null) {
                pool = new Stack<IComponent>();
                _componentPools[index] = pool;
            }
            return pool;
        }

        public IComponent CreateComponent(int index, Type type) {
            var pool = GetComponentPool(index);
            return pool.Count > 0 ? pool.Pop() : (IComponent)Activator.CreateInstance(type);
        }

        public T CreateComponent<T>(int index) where T : new() {
            var pool = GetComponentPool(index);
            return pool.Count > 0 ? (T)pool.Pop() : new T();
        }

        public void Retain(object owner) {
            _aerc.Retain(owner);
        }

        public void Release(object owner) {
            _aerc.Release(owner);
            if (_aerc.retainCount == 0 && OnEntityReleased != null) {
                OnEntityReleased(this);
            }
        }

        /// Asks the owning context to destroy this entity; a destroyed entity takes no more changes.
        public void Destroy() {
            if (!_isEnabled) {
                throw new EntityIsNotEnabledException("Cannot destroy " + this + "!");
            }
            if (OnDestroyEntity != null) {
                OnDestroyEntity(this);
            }
        }

        public void InternalDestroy() {
            _isEnabled = false;
            RemoveAllComponents();
            OnComponentAdded = null;
            OnComponentReplaced = null;
            OnComponentRemoved = null;
            OnDestroyEntity = null;
        }

        public void RemoveAllOnEntityReleasedHandlers() {
            OnEntityReleased = null;
        }

        public override string ToString() {
            if (_toStringCache == null) {
                var sb = new StringBuilder();
                sb.Append("Entity_").Append(_creationIndex).Append("(");
                var indices = GetComponentIndices();
                for (int i = 0; i < indices.Length; i++) {
                    if (i > 0) {
                        sb.Append(", ");
                    }
                    sb.Append(NameOf(indices[i]));
                }
                sb.Append(")");
                _toStringCache = sb.ToString();
            }
            return _toStringCache;
        }
    }

    public class EntityIsNotEnabledException : EntitasException {
        public EntityIsNotEnabledException(string message)
            : base(message + "\nEntity is not enabled!", "The entity was already destroyed. You cannot modify a destroyed entity.") {
        }
    }

    public class EntityAlreadyHasComponentException : EntitasException {
        public EntityAlreadyHasComponentException(int index, string message, string hint)
            : base(message + "\nEntity already has a component at index " + index + "!", hint) {
        }
    }

    public class EntityDoesNotHaveComponentException : EntitasException {
        public EntityDoesNotHaveComponentException(int index, string message, string hint)
            : base(message + "\nEntity does not have a component at index " + index + "!", hint) {
        }
    }
}
