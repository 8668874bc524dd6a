// Stand-in for Behavior Designer's tasks (BehaviorDesigner.Runtime.Tasks: Task, Action, Conditional, TaskStatus, TaskCategory).
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    public enum TaskStatus
    {
        Inactive,
        Failure,
        Success,
        Running,
    }

    /// <summary>
    /// A node of a tree. The tree calls OnAwake once, then for each run OnStart, OnUpdate until it
    /// stops returning Running, and OnEnd; OnBehaviorComplete when the whole tree ends.
    /// </summary>
    public abstract class Task
    {
        public Behavior Owner { get; internal set; }
        public GameObject gameObject => Owner != null ? Owner.gameObject : null;
        public Transform transform => Owner != null ? Owner.transform : null;

        public virtual void OnAwake() { }
        public virtual void OnStart() { }
        public virtual TaskStatus OnUpdate() => TaskStatus.Success;
        public virtual void OnLateUpdate() { }
        public virtual void OnEnd() { }
        public virtual void OnBehaviorComplete() { }
    }

    /// <summary>A task that does something.</summary>
    public abstract class Action : Task { }

    /// <summary>A task that checks something: Success when it holds, Failure when not.</summary>
    public abstract class Conditional : Task { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TaskCategoryAttribute : Attribute
    {
        public string Category { get; }
        public TaskCategoryAttribute(string category) { Category = category; }
    }
}
