// Stand-in for Behavior Designer's runtime (BehaviorDesigner.Runtime.Behavior, BehaviorTree, ExternalBehavior, BehaviorManager).
using System;
using System.Collections.Generic;
using System.Reflection;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    /// <summary>
    /// The tasks (children of the root, run as a sequence, a Selector among them holding its own) and variables of a
    /// tree. Read from an asset, each task's field that names a variable, a Selector's children's too, is bound to the
    /// tree's variable of that name (added when the tree lists none).
    /// </summary>
    [Serializable]
    public class BehaviorSource : ISerializationCallbackReceiver
    {
        public List<Task> RootChildren = new List<Task>();
        public List<SharedVariable> Variables = new List<SharedVariable>();

        public void OnBeforeSerialize() { }

        public void OnAfterDeserialize() => RootChildren.ForEach(Bind);

        void Bind(Task task)
        {
            for (var type = task.GetType(); type != typeof(Task); type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.GetValue(task) is List<Task> children) children.ForEach(Bind);
                    if (!(field.GetValue(task) is SharedVariable named) || string.IsNullOrEmpty(named.Name)) continue;
                    var variable = Variables.Find(v => v.Name == named.Name);
                    if (variable == null) Variables.Add(variable = named);
                    variable.IsShared = true;
                    field.SetValue(task, variable);
                }
        }

        /// <summary>A copy with its own tasks and variables; the copied tasks use the copied variables (by name).</summary>
        internal BehaviorSource Copy()
        {
            var copy = new BehaviorSource();
            var copies = new Dictionary<SharedVariable, SharedVariable>();
            foreach (var variable in Variables)
            {
                copies[variable] = variable.Copy();
                copy.Variables.Add(copies[variable]);
            }
            foreach (var task in RootChildren) copy.RootChildren.Add(task.Copy(copies));
            copy.OnAfterDeserialize();
            return copy;
        }
    }

    /// <summary>A tree kept as an asset, which trees can run in place of their own.</summary>
    public class ExternalBehavior : ScriptableObject
    {
        public BehaviorSource BehaviorSource = new BehaviorSource();

        /// <summary>An instantiated copy of the asset gets its own tree, so what one user changes stays its own.</summary>
        void Awake() => BehaviorSource = BehaviorSource.Copy();

        /// <summary>Readies a copy for use: each variable is known by its name.</summary>
        public void Init()
        {
            foreach (var variable in BehaviorSource.Variables) variable.IsShared = true;
        }
    }

    public class ExternalBehaviorTree : ExternalBehavior { }

    /// <summary>
    /// Runs the children of its root in order as a sequence, one tick at a time: a Running child
    /// is resumed on the next tick, a Failure ends the run with Failure, and the run succeeds when
    /// all children succeed. A finished run starts over when RestartWhenComplete is set;
    /// otherwise the tree completes and stops.
    /// </summary>
    public abstract class Behavior : MonoBehaviour
    {
        [SerializeField] BehaviorSource behaviorSource = new BehaviorSource();
        ExternalBehavior externalBehavior;
        bool running;
        int current;
        bool currentStarted;

        public bool RestartWhenComplete;
        public bool PauseWhenDisabled;
        public TaskStatus ExecutionStatus { get; private set; } = TaskStatus.Inactive;

        public BehaviorSource BehaviorSource => externalBehavior != null ? externalBehavior.BehaviorSource : behaviorSource;

        public ExternalBehavior ExternalBehavior
        {
            get { return externalBehavior; }
            set
            {
                bool wasRunning = running;
                DisableBehavior();
                externalBehavior = value;
                if (wasRunning) EnableBehavior();
            }
        }

        public SharedVariable GetVariable(string name) => BehaviorSource.Variables.Find(v => v.Name == name);

        /// <summary>
        /// Sets the named variable; a shared variable given as the value hands on its own value.
        /// A name the tree does not know is added when the value is a shared variable.
        /// </summary>
        public void SetVariableValue(string name, object value)
        {
            var variable = GetVariable(name);
            if (variable == null)
            {
                if (value is SharedVariable added)
                {
                    added.Name = name;
                    added.IsShared = true;
                    BehaviorSource.Variables.Add(added);
                }
                return;
            }
            variable.SetValue(value is SharedVariable shared ? shared.GetValue() : value);
        }

        public void EnableBehavior()
        {
            if (running) return;
            running = true;
            current = 0;
            currentStarted = false;
            ExecutionStatus = TaskStatus.Running;
            foreach (var task in BehaviorSource.RootChildren)
            {
                task.Owner = this;
                task.OnAwake();
            }
            if (BehaviorManager.instance != null) BehaviorManager.instance.Add(this);
        }

        public void DisableBehavior()
        {
            if (!running) return;
            var tasks = BehaviorSource.RootChildren;
            if (currentStarted && current < tasks.Count) tasks[current].OnEnd();
            Complete(ExecutionStatus == TaskStatus.Running ? TaskStatus.Inactive : ExecutionStatus);
        }

        protected virtual void OnDisable()
        {
            if (!PauseWhenDisabled) DisableBehavior();
        }

        internal TaskStatus Tick()
        {
            if (!running || !isActiveAndEnabled) return ExecutionStatus;
            var tasks = BehaviorSource.RootChildren;
            if (current == 0 && !currentStarted) ExecutionStatus = TaskStatus.Running;
            var status = Task.RunInOrder(tasks, ref current, ref currentStarted, TaskStatus.Failure);
            return status == TaskStatus.Running ? ExecutionStatus = status : EndRun(status);
        }

        TaskStatus EndRun(TaskStatus status)
        {
            current = 0;
            ExecutionStatus = status;
            if (!RestartWhenComplete) Complete(status);
            return status;
        }

        void Complete(TaskStatus status)
        {
            running = false;
            current = 0;
            currentStarted = false;
            ExecutionStatus = status;
            if (BehaviorManager.instance != null) BehaviorManager.instance.Remove(this);
            foreach (var task in BehaviorSource.RootChildren) task.OnBehaviorComplete();
        }
    }

    public class BehaviorTree : Behavior { }

    public enum UpdateIntervalType
    {
        EveryFrame,
        Manual,
    }

    /// <summary>Ticks the enabled trees every frame, or only when <see cref="Tick"/> is called for Manual.</summary>
    public class BehaviorManager : MonoBehaviour
    {
        public static BehaviorManager instance;

        public UpdateIntervalType UpdateInterval = UpdateIntervalType.EveryFrame;
        readonly List<Behavior> behaviors = new List<Behavior>();

        void Awake() => instance = this;

        void OnDestroy()
        {
            if (instance == this) instance = null;
        }

        internal void Add(Behavior behavior)
        {
            if (!behaviors.Contains(behavior)) behaviors.Add(behavior);
        }

        internal void Remove(Behavior behavior) => behaviors.Remove(behavior);

        void Update()
        {
            if (UpdateInterval != UpdateIntervalType.EveryFrame) return;
            foreach (var behavior in behaviors.ToArray()) behavior.Tick();
        }

        public void Tick(Behavior behavior) => behavior.Tick();
    }
}
