// Stand-in for Entitas: the code generator's attributes (Entitas.CodeGeneration.Attributes); they only mark code.
using System;

namespace Entitas.CodeGeneration.Attributes {

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Struct | AttributeTargets.Enum, AllowMultiple = true)]
    public class ContextAttribute : Attribute {
        public readonly string contextName;

        public ContextAttribute() {
        }

        public ContextAttribute(string contextName) {
            this.contextName = contextName;
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum)]
    public class UniqueAttribute : Attribute {
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class PrimaryEntityIndexAttribute : Attribute {
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class EntityIndexAttribute : Attribute {
    }

    public enum EventTarget {
        Any,
        Self
    }

    public enum EventType {
        Added,
        Removed
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class EventAttribute : Attribute {
        public readonly EventTarget eventTarget;
        public readonly EventType eventType;
        public readonly int priority;

        public EventAttribute(EventTarget eventTarget, EventType eventType = EventType.Added, int priority = 0) {
            this.eventTarget = eventTarget;
            this.eventType = eventType;
            this.priority = priority;
        }
    }

    public enum CleanupMode {
        RemoveComponent,
        DestroyEntity
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CleanupAttribute : Attribute {
        public readonly CleanupMode cleanupMode;

        public CleanupAttribute(CleanupMode cleanupMode) {
            this.cleanupMode = cleanupMode;
        }
    }
}
