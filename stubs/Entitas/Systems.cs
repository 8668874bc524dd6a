// Stand-in for Entitas: the system interfaces, Systems and ReactiveSystem.
using System;
using System.Collections.Generic;

namespace Entitas {

    public interface ISystem {
    }

    public interface IInitializeSystem : ISystem {
        void Initialize();
    }

    public interface IExecuteSystem : ISystem {
        void Execute();
    }

    public interface ICleanupSystem : ISystem {
        void Cleanup();
    }

    public interface ITearDownSystem : ISystem {
        void TearDown();
    }

    public interface IReactiveSystem : IExecuteSystem {
        void Activate();
        void Deactivate();
        void Clear();
    }

    /// Runs its systems in the order they were added, for each phase they take part in.
    public class Systems : IInitializeSystem, IExecuteSystem, ICleanupSystem, ITearDownSystem {

        protected readonly List<IInitializeSystem> _initializeSystems = new List<IInitializeSystem>();
        protected readonly List<IExecuteSystem> _executeSystems = new List<IExecuteSystem>();
        protected readonly List<ICleanupSystem> _cleanupSystems = new List<ICleanupSystem>();
        protected readonly List<ITearDownSystem> _tearDownSystems = new List<ITearDownSystem>();

        public virtual Systems Add(ISystem system) {
            var initializeSystem = system as IInitializeSystem;
            if (initializeSystem != null) {
                _initializeSystems.Add(initializeSystem);
            }
            var executeSystem = system as IExecuteSystem;
            if (executeSystem != null) {
                _executeSystems.Add(executeSystem);
            }
            var cleanupSystem = system as ICleanupSystem;
            if (cleanupSystem != null) {
                _cleanupSystems.Add(cleanupSystem);
            }
            var tearDownSystem = system as ITearDownSystem;
            if (tearDownSystem != null) {
                _tearDownSystems.Add(tearDownSystem);
            }
            return this;
        }

        public virtual void Initialize() {
            foreach (var system in _initializeSystems) {
                system.Initialize();
            }
        }

        public virtual void Execute() {
            foreach (var system in _executeSystems) {
                system.Execute();
            }
        }

        public virtual void Cleanup() {
            foreach (var system in _cleanupSystems) {
                system.Cleanup();
            }
        }

        public virtual void TearDown() {
            foreach (var system in _tearDownSystems) {
                system.TearDown();
            }
        }

        public void ActivateReactiveSystems() {
            ForEachReactiveSystem(system => system.Activate());
        }

        public void DeactivateReactiveSystems() {
            ForEachReactiveSystem(system => system.Deactivate());
        }

        public void ClearReactiveSystems() {
            ForEachReactiveSystem(system => system.Clear());
        }

        /// Also walks nested Systems (Features).
        void ForEachReactiveSystem(Action<IReactiveSystem> action) {
            foreach (var system in _executeSystems) {
                var reactiveSystem = system as IReactiveSystem;
                if (reactiveSystem != null) {
                    action(reactiveSystem);
                }
                var nested = system as Systems;
                if (nested != null) {
                    nested.ForEachReactiveSystem(action);
                }
            }
        }
    }

    /// Each Execute hands the entities its collector gathered since the last one, kept by Filter, to Execute(List).
    public abstract class ReactiveSystem<TEntity> : IReactiveSystem where TEntity : class, IEntity {

        readonly ICollector<TEntity> _collector;
        readonly List<TEntity> _buffer = new List<TEntity>();
        string _toStringCache;

        protected ReactiveSystem(IContext<TEntity> context) {
            _collector = GetTrigger(context);
        }

        protected abstract ICollector<TEntity> GetTrigger(IContext<TEntity> context);
        protected abstract bool Filter(TEntity entity);
        protected abstract void Execute(List<TEntity> entities);

        public void Activate() {
            _collector.Activate();
        }

        public void Deactivate() {
            _collector.Deactivate();
        }

        public void Clear() {
            _collector.ClearCollectedEntities();
        }

        public void Execute() {
            if (_collector.count == 0) {
                return;
            }
            foreach (var entity in _collector.collectedEntities) {
                if (Filter(entity)) {
                    entity.Retain(this);
                    _buffer.Add(entity);
                }
            }
            _collector.ClearCollectedEntities();
            if (_buffer.Count == 0) {
                return;
            }
            try {
                Execute(_buffer);
            } finally {
                foreach (var entity in _buffer) {
                    entity.Release(this);
                }
                _buffer.Clear();
            }
        }

        public override string ToString() {
            return _toStringCache ?? (_toStringCache = "ReactiveSystem(" + GetType().Name + ")");
        }
    }
}
