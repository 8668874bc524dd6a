using System.Collections.Generic;
using Xunit;

namespace ProjectStar.Tests.Generated
{
    // One class, so the tests that swap Contexts.sharedInstance never run at the same time.
    public class GeneratedCodeTests
    {
        readonly Contexts contexts;

        public GeneratedCodeTests()
        {
            // xUnit builds a new instance for each test, so every test starts on fresh contexts
            // that are also the shared instance.
            Contexts.sharedInstance = new Contexts();
            contexts = Contexts.sharedInstance;
        }

        class PlayerIdListener : IPlayerIdListener, IPlayerIdRemovedListener
        {
            public readonly List<string> calls = new List<string>();
            public void OnPlayerId(GameEntity entity, int value) { calls.Add("id " + value); }
            public void OnPlayerIdRemoved(GameEntity entity) { calls.Add("removed"); }
        }

        [Fact]
        public void UniqueComponentIsSetReplacedAndRemovedOnOneEntity()
        {
            var config = contexts.config;
            Assert.False(config.hasDrawDistance);
            var entity = config.SetDrawDistance(0.5f);
            // This is read through the shared instance, so the unique component must be visible
            // from there too.
            Assert.Equal(0.5f, Contexts.sharedInstance.config.drawDistance.value);
            // A unique component can be set only once. A second Set throws, and Replace is the way
            // to change it.
            Assert.Throws<global::Entitas.EntitasException>(() => config.SetDrawDistance(1f));

            config.ReplaceDrawDistance(2f);
            Assert.Same(entity, config.drawDistanceEntity);
            Assert.Equal(2f, config.drawDistance.value);
            // Replace keeps the same entity, so the context still holds exactly one.
            Assert.Equal(1, config.count);

            config.RemoveDrawDistance();
            Assert.False(config.hasDrawDistance);
            // A count of zero shows that the entity holding the unique component goes too.
            Assert.Equal(0, config.count);
        }

        [Fact]
        public void SelfEventSystemsCallTheEntitysListenersOnAddAndRemove()
        {
            var events = new GameEventSystems(contexts);
            var listener = new PlayerIdListener();
            var entity = contexts.game.CreateEntity();
            var other = contexts.game.CreateEntity();
            entity.AddPlayerIdListener(listener);
            entity.AddPlayerIdRemovedListener(listener);

            entity.AddPlayerId(3);
            // This id change is on another entity, so it must not reach the listener, which is
            // attached to the first entity only.
            other.AddPlayerId(4);
            // Listeners are called only when the event systems execute, not at AddPlayerId.
            events.Execute();
            Assert.Equal(new[] { "id 3" }, listener.calls);

            entity.RemovePlayerId();
            events.Execute();
            Assert.Equal(new[] { "id 3", "removed" }, listener.calls);

            entity.RemovePlayerIdListener(listener);
            Assert.False(entity.hasPlayerIdListener);
        }

        [Fact]
        public void PrimaryEntityIndexFindsTheEntityByItsKey()
        {
            var entity = contexts.game.CreateEntity();
            entity.AddPlayerId(2);
            Assert.Same(entity, contexts.game.GetEntityWithPlayerId(2));
            entity.ReplacePlayerId(5);
            // Replacing the key drops the old key from the index.
            Assert.Null(contexts.game.GetEntityWithPlayerId(2));
            Assert.Same(entity, contexts.game.GetEntityWithPlayerId(5));
        }

        [Fact]
        public void CleanupSystemsDestroyEventEntitiesAndDestroyedOnes()
        {
            var cleanup = new CombatCleanupSystems(contexts);
            var manaEvent = contexts.combat.CreateEntity();
            manaEvent.AddUpdatedManaEvent(1, 2);
            var destroyed = contexts.combat.CreateEntity();
            destroyed.isDestroyed = true;
            var kept = contexts.combat.CreateEntity();
            kept.AddDelay(1f);

            cleanup.Cleanup();
            // Cleanup destroys the event entity and the one flagged destroyed, and keeps the one
            // with only a delay.
            Assert.Equal(new[] { kept }, contexts.combat.GetEntities());
        }
    }
}
