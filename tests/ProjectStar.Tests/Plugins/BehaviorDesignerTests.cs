using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Xunit;

namespace ProjectStar.Tests.Plugins
{
    [Collection("Engine")]
    public class BehaviorDesignerTests
    {
        /// <summary>Returns its statuses in turn, then the last one again.</summary>
        class ScriptedTask : Action
        {
            readonly TaskStatus[] statuses;
            public readonly List<string> calls = new List<string>();
            int next;
            public ScriptedTask(params TaskStatus[] statuses) { this.statuses = statuses; }
            public override void OnAwake() => calls.Add("awake");
            public override void OnStart() => calls.Add("start");
            public override TaskStatus OnUpdate() { calls.Add("update"); return statuses[System.Math.Min(next++, statuses.Length - 1)]; }
            public override void OnEnd() => calls.Add("end");
            public override void OnBehaviorComplete() => calls.Add("complete");
        }

        static BehaviorManager Manager()
        {
            var manager = new GameObject("manager").AddComponent<BehaviorManager>();
            manager.UpdateInterval = UpdateIntervalType.Manual;
            return manager;
        }

        static BehaviorTree Tree(params Task[] tasks)
        {
            var tree = new GameObject("tree").AddComponent<BehaviorTree>();
            tree.BehaviorSource.RootChildren.AddRange(tasks);
            tree.EnableBehavior();
            return tree;
        }

        [Fact]
        public void TreeTicksItsTasksInSequenceAndReturnsTheirStatus()
        {
            var first = new ScriptedTask(TaskStatus.Success);
            var second = new ScriptedTask(TaskStatus.Running, TaskStatus.Success);
            var manager = Manager();
            var tree = Tree(first, second);

            manager.Tick(tree);
            Assert.Equal(TaskStatus.Running, tree.ExecutionStatus);
            Assert.Equal(new[] { "awake", "start", "update", "end" }, first.calls);

            manager.Tick(tree);
            Assert.Equal(TaskStatus.Success, tree.ExecutionStatus);
            Assert.Equal(new[] { "awake", "start", "update", "update", "end", "complete" }, second.calls);

            // Without RestartWhenComplete the finished tree stays done.
            manager.Tick(tree);
            Assert.Equal(2, second.calls.FindAll(c => c == "update").Count);
        }

        [Fact]
        public void FailureEndsTheRunAndARestartingTreeStartsOver()
        {
            var failing = new ScriptedTask(TaskStatus.Failure, TaskStatus.Success);
            var after = new ScriptedTask(TaskStatus.Success);
            var manager = Manager();
            var tree = Tree(failing, after);
            tree.RestartWhenComplete = true;

            manager.Tick(tree);
            Assert.Equal(TaskStatus.Failure, tree.ExecutionStatus);
            Assert.DoesNotContain("update", after.calls);
            Assert.DoesNotContain("complete", failing.calls);

            manager.Tick(tree);
            Assert.Equal(TaskStatus.Success, tree.ExecutionStatus);
            Assert.Contains("update", after.calls);
        }

        class UsesWaypoint : Action { public SharedInt waypoint; }

        [Fact]
        public void InstantiatedExternalTreeHasItsOwnTasksAndVariables()
        {
            var asset = ScriptableObject.CreateInstance<ExternalBehavior>();
            var waypoint = new SharedInt { Name = "Waypoint", Value = 1 };
            asset.BehaviorSource.Variables.Add(waypoint);
            asset.BehaviorSource.RootChildren.Add(new UsesWaypoint { waypoint = waypoint });

            var copy = Object.Instantiate(asset);
            var tree = Tree();
            tree.ExternalBehavior = copy;
            tree.SetVariableValue("Waypoint", 5);

            Assert.Equal(1, waypoint.Value);
            Assert.Equal(5, ((UsesWaypoint)copy.BehaviorSource.RootChildren[0]).waypoint.Value);
        }

        [Fact]
        public void VariablesMoveToASwappedInExternalTreeBySetVariableValue()
        {
            var tree = Tree();
            var external = ScriptableObject.CreateInstance<ExternalBehaviorTree>();
            external.BehaviorSource.Variables.Add(new SharedInt { Name = "Waypoint" });
            external.Init();
            tree.SetVariableValue("Waypoint", 3);
            Assert.Null(tree.GetVariable("Waypoint"));

            SharedInt before = new SharedInt { Value = 7 };
            tree.ExternalBehavior = external;
            tree.SetVariableValue("Waypoint", before);
            Assert.Equal(7, ((SharedInt)tree.GetVariable("Waypoint")).Value);
            Assert.NotSame(before, tree.GetVariable("Waypoint"));
        }
    }
}
