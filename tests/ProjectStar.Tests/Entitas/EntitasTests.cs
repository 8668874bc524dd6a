using System;
using System.Collections.Generic;
using Entitas;
using Entitas.Unity;
using Xunit;

namespace ProjectStar.Tests.Entitas
{
    public class EntitasTests
    {
        const int A = 0, B = 1, C = 2;

        class NameComponent : IComponent { public string value; }
        class FlagComponent : IComponent { }

        internal class TestEntity : Entity { }

        internal static Context<TestEntity> NewContext()
        {
            return new Context<TestEntity>(3, 0, new ContextInfo("Test", new[] { "A", "B", "C" }, null),
                e => new SafeAERC(e), () => new TestEntity());
        }

        static NameComponent Name(string value) { return new NameComponent { value = value }; }

        [Fact]
        public void GroupFollowsAddReplaceAndRemoveAndIdenticalMatchersShareIt()
        {
            var context = NewContext();
            var group = context.GetGroup(Matcher<TestEntity>.AllOf(A).AnyOf(B, C).NoneOf(C));
            Assert.Same(group, context.GetGroup(Matcher<TestEntity>.AllOf(A).AnyOf(C, B).NoneOf(C)));
            var added = 0; var removed = 0;
            group.OnEntityAdded += (g, e, i, c) => added++;
            group.OnEntityRemoved += (g, e, i, c) => removed++;

            var entity = context.CreateEntity();
            entity.AddComponent(A, Name("a"));
            Assert.Equal(0, group.count);
            entity.AddComponent(B, new FlagComponent());
            Assert.Same(entity, group.GetSingleEntity());

            entity.ReplaceComponent(A, Name("b"));
            Assert.True(group.ContainsEntity(entity));
            Assert.Equal(2, added);
            Assert.Equal(1, removed);

            entity.AddComponent(C, new FlagComponent());
            Assert.Equal(0, group.count);
            entity.RemoveComponent(C);
            entity.RemoveComponent(B);
            Assert.Equal(0, group.count);
            Assert.Throws<EntityDoesNotHaveComponentException>(() => entity.GetComponent(B));
            Assert.Throws<EntityAlreadyHasComponentException>(() => entity.AddComponent(A, Name("c")));
        }

        [Fact]
        public void GetSingleEntityThrowsOnMoreThanOneAndDestroyedEntitiesLeaveGroups()
        {
            var context = NewContext();
            var group = context.GetGroup(Matcher<TestEntity>.AllOf(A));
            var first = context.CreateEntity();
            first.AddComponent(A, Name("1"));
            context.CreateEntity().AddComponent(A, Name("2"));
            Assert.Throws<GroupSingleEntityException>(() => group.GetSingleEntity());

            first.Destroy();
            Assert.Equal(1, group.count);
            Assert.Equal(1, context.count);
            Assert.Throws<EntityIsNotEnabledException>(() => first.AddComponent(B, new FlagComponent()));
        }

        [Fact]
        public void DestroyedEntityIsReusedOnlyAfterEveryOwnerReleasedIt()
        {
            var context = NewContext();
            var collector = context.CreateCollector(Matcher<TestEntity>.AllOf(A));
            var entity = context.CreateEntity();
            entity.AddComponent(A, Name("a"));
            entity.Destroy();
            Assert.Equal(1, context.retainedEntitiesCount);
            Assert.NotSame(entity, context.CreateEntity());

            collector.ClearCollectedEntities();
            Assert.Equal(0, context.retainedEntitiesCount);
            var reused = context.CreateEntity();
            Assert.Same(entity, reused);
            Assert.False(reused.HasComponent(A));
        }

        class NameSystem : ReactiveSystem<TestEntity>
        {
            public readonly List<string> seen = new List<string>();
            public NameSystem(IContext<TestEntity> context) : base(context) { }
            protected override ICollector<TestEntity> GetTrigger(IContext<TestEntity> context)
            {
                return context.CreateCollector(Matcher<TestEntity>.AllOf(A).Added(), Matcher<TestEntity>.AllOf(B).Removed());
            }
            protected override bool Filter(TestEntity entity) { return entity.HasComponent(A); }
            protected override void Execute(List<TestEntity> entities)
            {
                foreach (var e in entities) seen.Add(((NameComponent)e.GetComponent(A)).value);
            }
        }

        [Fact]
        public void ReactiveSystemGetsCollectedEntitiesThatPassTheFilterOnce()
        {
            var context = NewContext();
            var system = new NameSystem(context);
            var kept = context.CreateEntity();
            kept.AddComponent(A, Name("x"));
            kept.ReplaceComponent(A, Name("y"));
            var dropped = context.CreateEntity();
            dropped.AddComponent(B, new FlagComponent());
            dropped.RemoveComponent(B);

            system.Execute();
            Assert.Equal(new[] { "y" }, system.seen);
            system.Execute();
            Assert.Single(system.seen);

            system.Deactivate();
            context.CreateEntity().AddComponent(A, Name("z"));
            system.Execute();
            Assert.Single(system.seen);
        }

        [Fact]
        public void PrimaryIndexFindsByKeyFollowsReplaceAndRejectsDuplicateKeys()
        {
            var context = NewContext();
            var index = new PrimaryEntityIndex<TestEntity, string>("Name", context.GetGroup(Matcher<TestEntity>.AllOf(A)),
                (e, c) => ((NameComponent)(c ?? e.GetComponent(A))).value);
            context.AddEntityIndex(index);
            var entity = context.CreateEntity();
            entity.AddComponent(A, Name("a"));
            Assert.Same(entity, ((PrimaryEntityIndex<TestEntity, string>)context.GetEntityIndex("Name")).GetEntity("a"));

            entity.ReplaceComponent(A, Name("b"));
            Assert.Null(index.GetEntity("a"));
            Assert.Same(entity, index.GetEntity("b"));
            Assert.Throws<EntityIndexException>(() => context.CreateEntity().AddComponent(A, Name("b")));
            Assert.Throws<ContextEntityIndexDoesNotExistException>(() => context.GetEntityIndex("Other"));
        }

        [Fact]
        public void EntityIndexHoldsEveryEntityWithTheKey()
        {
            var context = NewContext();
            var index = new EntityIndex<TestEntity, string>("Name", context.GetGroup(Matcher<TestEntity>.AllOf(A)),
                (e, c) => ((NameComponent)(c ?? e.GetComponent(A))).value);
            var first = context.CreateEntity();
            first.AddComponent(A, Name("a"));
            context.CreateEntity().AddComponent(A, Name("a"));
            Assert.Equal(2, index.GetEntities("a").Count);
            first.RemoveComponent(A);
            Assert.Single(index.GetEntities("a"));
        }

        class Recorder : IInitializeSystem, IExecuteSystem, ICleanupSystem, ITearDownSystem
        {
            readonly string name; readonly List<string> log;
            public Recorder(string name, List<string> log) { this.name = name; this.log = log; }
            public void Initialize() { log.Add("init " + name); }
            public void Execute() { log.Add("exec " + name); }
            public void Cleanup() { log.Add("clean " + name); }
            public void TearDown() { log.Add("down " + name); }
        }

        [Fact]
        public void SystemsRunEachPhaseInAddedOrderIncludingNestedOnes()
        {
            var log = new List<string>();
            var systems = new Systems().Add(new Recorder("1", log)).Add(new Systems().Add(new Recorder("2", log))).Add(new Recorder("3", log));
            systems.Initialize();
            systems.Execute();
            systems.Cleanup();
            systems.TearDown();
            Assert.Equal(new[] {
                "init 1", "init 2", "init 3", "exec 1", "exec 2", "exec 3",
                "clean 1", "clean 2", "clean 3", "down 1", "down 2", "down 3" }, log);
        }

        [Fact]
        public void NestedReactiveSystemsAreDeactivatedAndActivatedTogether()
        {
            var context = NewContext();
            var reactive = new NameSystem(context);
            var systems = new Systems().Add(new Systems().Add(reactive));
            systems.DeactivateReactiveSystems();
            context.CreateEntity().AddComponent(A, Name("off"));
            systems.ActivateReactiveSystems();
            context.CreateEntity().AddComponent(A, Name("on"));
            systems.Execute();
            Assert.Equal(new[] { "on" }, reactive.seen);
        }
    }

    /// Touches the Unity stand-in's scene, so it runs alone.
    [CollectionDefinition("Entitas EntityLink", DisableParallelization = true)]
    public class EntityLinkCollection { }

    [Collection("Entitas EntityLink")]
    public class EntityLinkTests
    {
        [Fact]
        public void LinkedGameObjectKeepsItsDestroyedEntityFromReuseUntilUnlinked()
        {
            var context = EntitasTests.NewContext();
            var entity = context.CreateEntity();
            var go = new UnityEngine.GameObject("linked");
            go.Link(entity);
            Assert.Same(entity, go.GetEntityLink().entity);
            Assert.Throws<EntitasException>(() => go.Link(context.CreateEntity()));

            entity.Destroy();
            Assert.NotSame(entity, context.CreateEntity());
            go.Unlink();
            Assert.Null(go.GetEntityLink().entity);
            Assert.Same(entity, context.CreateEntity());
            UnityEngine.Object.DestroyImmediate(go);
        }
    }
}
