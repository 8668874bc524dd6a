// Stand-in for Behavior Designer's tasks (BehaviorDesigner.Runtime.Tasks: Task, Action, Conditional, Selector, TaskStatus, TaskCategory).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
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
    /// A node of a tree. The tree (or the Selector holding it) calls OnAwake once, then for each run OnStart, OnUpdate until it
    /// stops returning Running, and OnEnd; OnBehaviorComplete when the whole tree ends.
    /// </summary>
    [JsonConverter(typeof(NamedType<Task>))]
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

        /// <summary>
        /// Runs the tasks in order from the current one, each started once and ended when it stops running: Running is
        /// resumed on the next call, the first task ending with <paramref name="endsOn"/> ends the run with it, and past the
        /// last task the run ends with the other status (a sequence ends on Failure, a selector on Success).
        /// </summary>
        internal static TaskStatus RunInOrder(List<Task> tasks, ref int current, ref bool started, TaskStatus endsOn)
        {
            while (current < tasks.Count)
            {
                var task = tasks[current];
                if (!started)
                {
                    started = true;
                    task.OnStart();
                }
                var status = task.OnUpdate();
                if (status == TaskStatus.Running) return status;
                started = false;
                task.OnEnd();
                if (status == endsOn) return status;
                current++;
            }
            return endsOn == TaskStatus.Failure ? TaskStatus.Success : TaskStatus.Failure;
        }

        /// <summary>A copy whose shared variables are the given copies (or copies of its own); a composite's children are copied the same way.</summary>
        internal Task Copy(Dictionary<SharedVariable, SharedVariable> variables)
        {
            var copy = (Task)MemberwiseClone();
            copy.Owner = null;
            for (var type = GetType(); type != typeof(Task); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.GetValue(copy) is SharedVariable variable)
                        field.SetValue(copy, variables.TryGetValue(variable, out var shared) ? shared : variable.Copy());
                    else if (field.GetValue(copy) is List<Task> children)
                        field.SetValue(copy, children.ConvertAll(child => child.Copy(variables)));
                }
            }
            return copy;
        }
    }

    /// <summary>A task or variable of a tree asset, read as the class its "$type" names.</summary>
    public sealed class NamedType<T> : JsonConverter<T> where T : class
    {
        public override T Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            var json = JsonNode.Parse(ref reader).AsObject();
            var name = (string)json["$type"];
            json.Remove("$type");
            var type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
                .First(t => (t.Name == name || t.FullName == name) && typeof(T).IsAssignableFrom(t) && !t.IsAbstract);
            return (T)json.Deserialize(type, options);
        }

        public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options) => throw new NotSupportedException();
    }

    /// <summary>A task that does something.</summary>
    public abstract class Action : Task { }

    /// <summary>A task that checks something: Success when it holds, Failure when not.</summary>
    public abstract class Conditional : Task { }

    /// <summary>
    /// A composite that runs its children in order until one does not fail: a Running child is resumed on the next
    /// tick; it succeeds when a child succeeds and fails only when all fail. Its children get the tree's owner and calls.
    /// </summary>
    public class Selector : Task
    {
        public List<Task> Children = new List<Task>();
        int current;
        bool currentStarted;

        public override void OnAwake()
        {
            foreach (var child in Children)
            {
                child.Owner = Owner;
                child.OnAwake();
            }
        }

        public override void OnStart()
        {
            current = 0;
            currentStarted = false;
        }

        public override TaskStatus OnUpdate() => RunInOrder(Children, ref current, ref currentStarted, TaskStatus.Success);

        public override void OnEnd()
        {
            if (currentStarted && current < Children.Count) Children[current].OnEnd();
            currentStarted = false;
        }

        public override void OnBehaviorComplete()
        {
            foreach (var child in Children) child.OnBehaviorComplete();
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TaskCategoryAttribute : Attribute
    {
        public string Category { get; }
        public TaskCategoryAttribute(string category) { Category = category; }
    }
}
